/*
 * Computes averaged diagnostic coverage values. The first two methods weight each DC by the
 * reciprocal of its MTTFd; the two-list overload is built on the public summation helpers. The IEC
 * methods weight DC by failure rates, taken either from a list or from the elements of a
 * subsystem's channels. A zero total weight returns 0 instead of dividing by zero.
 */
namespace EVRIVIK.CoreCalculation
{
    using EVRIVIK.Model;
    using EVRIVIK.Utilities;
    using System;
    using System.Collections.Generic;

    public static class CalculateDCaverage
    {
        #region Modified based on SCTOOL-631-1ac

        /// <summary>
        /// Returns Σ(DC/MTTFd) ÷ Σ(1/MTTFd); e.g. DC 90 at MTTFd 10 and DC 60 at MTTFd 20 give 12 ÷
        /// 0.15 = 80. A null list, or no non-zero MTTFd, returns 0. mttfdValues must be at least as
        /// long as dcaverageValues, since both are indexed by the same position.
        /// </summary>
        public static float GetDCaverage(IList<float> dcaverageValues, IList<float> mttfdValues)
        {
            double dcFinal = 0.0f;
            double denominator = 0.0f;
            if (dcaverageValues != null && mttfdValues != null)
            {
                for (int i = 0; i < dcaverageValues.Count; i++)
                {
                    // An MTTFd of 0 drops that element from both sums rather than dividing by
                    // zero.
                    if (mttfdValues[i] != 0f)
                    {
                        dcFinal = dcFinal + (dcaverageValues[i] / mttfdValues[i]);
                        denominator = denominator + (1.0f / mttfdValues[i]);
                    }
                }
            }
            if (denominator == 0)
                return 0.0f;
            else
                return (float)(dcFinal / denominator);

        }
        #endregion

        #region Added against SCTOOL - 631
        /// <summary>
        /// Pools two sets of elements into one weighted average with the same formula as above,
        /// then rounds it to four decimals. Unlike the single-list overload, it does not check the
        /// lists for null.
        /// </summary>
        public static float GetDCaverage(IList<float> dcaverageValues, IList<float> dcaverageValues1, IList<float> mttfdValues, IList<float> mttfdValues1)
        {
            float dcFinal = DCaverageSummation(dcaverageValues, mttfdValues);
            float dcFinal1 = DCaverageSummation(dcaverageValues1, mttfdValues1);

            float denominator = MTTTdSummation(mttfdValues);
            float denominator1 = MTTTdSummation(mttfdValues1);

            float numberator = dcFinal + dcFinal1;
            float numberator1 = denominator + denominator1;

            return (float)(Math.Round(numberator1 != 0 ? numberator / numberator1 : 0f, 4));
     }


        /// <summary>
        /// Mttfd Summation 
        /// </summary>
        /// <param name="mttfdValues">M TTFD values</param>
        /// <returns></returns>
        public static float MTTTdSummation(IList<float> mttfdValues)
        {
            float value = 0.0f;
            foreach (float mttfd in mttfdValues)
                if (mttfd != 0f)
                    value += (1.0f / mttfd);
            return value;
        }

        /// <summary>
        /// DCavg Summation
        /// </summary>
        /// <param name="dcaverageValues">DC Average Values</param>
        /// <param name="mttfdValues">MTTFD Values</param>
        /// <returns></returns>
        public static float DCaverageSummation(IList<float> dcaverageValues, IList<float> mttfdValues)
        {
            float value = 0.0f;
            for (int i = 0; i < dcaverageValues.Count; i++)
            {
                if (mttfdValues[i] != 0)
                {
                    value = value + (dcaverageValues[i] / mttfdValues[i]);
                }                
            }
            return value;
        }
        #endregion 
    

        /// <summary>
        /// Weights each DC by its safe failure rate: Σ(DC·rate) ÷ Σ(rate), returning 0 when the
        /// rates sum to 0. safefailrates must be at least as long as dcaverageValues.
        /// </summary>
        public static float GetIECDCaverage(IList<float> dcaverageValues, IList<float> safefailrates) 
        {
            float dcFinal = 0.0f;
            float denominator = 0.0f;
            for (int i = 0; i < dcaverageValues.Count; i++)
            {
                dcFinal += dcaverageValues[i] * safefailrates[i];
                denominator += safefailrates[i];
            }
            if (denominator == 0)
                return 0.0f;
            else
                return dcFinal / denominator;
        }

        /// <summary>
        /// Uses only the first channel and divides DC by 100, so the result is a fraction. For
        /// example, DC 90 with λD 2e-6 and DC 60 with λD 1e-6 give (1.8e-6 + 0.6e-6) ÷ 3e-6 = 0.8.
        /// </summary>
        public static float GetDCavgIECOnechanl(Subsystem sb)
        {
            float numerator = 0.0f;
            float denominator = 0.0f;
            foreach (var item in sb.Channels[0].Elements)
            {
                denominator += item.LambdaD;
                numerator += (item.DcValue/100) * item.LambdaD;
            }
            if (denominator == 0)
                return 0.0f;
            else
                return numerator / denominator;
        }

        /// <summary>
        /// Computes the same λD-weighted fraction as the one-channel version, but pooled over every
        /// channel's elements.
        /// </summary>
        public static float GetDCavgIECTwochanl(Subsystem sb)
        {
            float numerator = 0.0f;
            float denominator = 0.0f;
            foreach (var channel in sb.Channels)
            {
                foreach (var item in channel.Elements)
                {
                    denominator += item.LambdaD;
                    numerator += (item.DcValue / 100) * item.LambdaD;
                }
            }
            
            if (denominator == 0)
                return 0.0f;
            else
                return numerator / denominator;

        }
  
    }
}
