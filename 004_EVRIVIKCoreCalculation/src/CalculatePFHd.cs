/*
 * Computes PFHd values in three ways: an estimate from MTTFd, a sum of PFHd values, and figures
 * built from the dangerous failure rates, DC and common cause factor of a subsystem's one or two
 * channels. The two-channel method also uses the subsystem intervals T1 and T2, with GetT2
 * converting T2 by its unit index. The IEC methods add channel failure rate totals into ref
 * arguments for the caller.
 */
namespace EVRIVIK.CoreCalculation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EVRIVIK.Model;

    /// <summary>
    /// Provides Calculation of PFHd 
    /// </summary>
    public static class CalculatePFHd
    {
        /// <summary>
        /// Factor of category 2 added to demand rate
        /// </summary>
        public const float FactorCat2DemandRate = 1.1f;

        #region Modified Based on SCTOOL-596-1ad

        /// <summary>
        /// Calculates PFHd
        /// </summary>
        /// <param name="mttfd">MTTFd</param>
        /// <returns>Calculated PFHd</returns>
        public static float GetPFHd(float mttfd)
        {
            // MTTFd is capped at 100, so any larger value gives the same PFHd as 100.
            if (mttfd > 100)
            {
                mttfd = 100;
            }

            // The 8760 factor converts years to hours, so MTTFd 50 gives 1/438000 ≈ 2.28e-6 per
            // hour. An MTTFd of 0 yields positive infinity from float division.
            return (float)(1 / (8760 * mttfd));
        }

        #endregion
        /// <summary>
        /// Calculates PFHd
        /// </summary>
        /// <param name="pfhdValues">PFHd values</param>
        /// <returns>Calculated PFHd</returns>
        public static float GetPFHd(IList<float> pfhdValues)
        {
           
            // An empty list sums to 0.
            return pfhdValues.Sum();
           
        }
        /// <summary>
        /// Added against IEC61508 
        /// </summary>
        /// <param name="ssb"></param>
        /// <param name="totlambda"></param>
        /// <returns></returns>
        public static float IECSingleChanlPFHd(Subsystem ssb, ref float totlambda)
        {
            // Sums λD·(1−DC/100), the dangerous rate left undetected, e.g. λD 1e-6 at DC 90 adds
            // 1e-7. totlambda is added to rather than reset, so the caller must pass it in at zero
            // to get a channel total.
            float result = 0;
            foreach (var item in ssb.Channels[0].Elements)
            {
               result += item.LambdaD * (1 - item.DcValue / 100);
               totlambda +=item.LambdaD;
            }
            return result;
        }
        /// <summary>
        /// Added against IEC61508
        /// </summary>
        /// <param name="ssb"></param>
        /// <param name="SEd1"></param>
        /// <param name="SEd2"></param>
        /// <returns></returns>
        public static float IECTwoChanlPFHd(Subsystem ssb, ref float SEd1, ref float SEd2)
        {
            // SEd1 and SEd2 are added to rather than reset, like totlambda. SEdc1 and SEdc2 first
            // hold DC-weighted rates and later become average DC fractions.
            float result = 0;
            float SEdc1 = 0;
            float SEdc2 = 0;
            float CCF1 = 0;
            float CCF2 = 0;
            foreach (var item in ssb.Channels[0].Elements)
            {
                SEdc1 += item.DcValue / 100 * item.LambdaD;
                SEd1 += item.LambdaD;
            }
            foreach (var item in ssb.Channels[1].Elements)
            {
                SEdc2 += item.DcValue / 100 * item.LambdaD;
                SEd2 += item.LambdaD;
            }
            var ch1Elem = ssb.Channels[0].Elements.Where(e1 => e1.DcValue > 0).FirstOrDefault();
            var ch2Elem = ssb.Channels[1].Elements.Where(e2 => e2.DcValue > 0).FirstOrDefault();
            // If no element in either channel has any DC, the result uses T1 only: (1−β)²·λ1·λ2·T1
            // in hours plus β·(λ1+λ2)/2, where β is CCFfactor/100.
            if (ch1Elem == null && ch2Elem == null)
            {
                SEdc1 = 0;
                SEdc2 = 0;
                CCF1 = (float)(Math.Pow(1 - ssb.CCFfactor / 100, 2) * SEd1 * SEd2 * ssb.T1 * 365 * 24);
                CCF2 = ssb.CCFfactor / 100 * (SEd1 + SEd2) / 2f;
                result = CCF1 + CCF2;
            }
            else
            {
                // Turns each channel's sum into an average DC fraction; a channel whose λD total
                // is zero gets 0.
                SEdc1 = SEd1 != 0 ? SEdc1 / SEd1 : 0;
                SEdc2 = SEd2 != 0 ? SEdc2 / SEd2 : 0;

                double t2 = GetT2(ssb);
                // Detected failures are weighted by T2 and undetected ones by T1, each split by
                // the channels' average DC. Both intervals are in years here and are multiplied by
                // 8760 to give hours.
                CCF1 = (float)(SEd1 * SEd2 * (SEdc1 + SEdc2) * (t2 * 365 * 24) / 2);
                CCF2 = (float)(SEd1 * SEd2 * (2 - SEdc1 - SEdc2) * (ssb.T1 * 365 * 24) / 2);
                result = (float)((float)Math.Pow(1 - ssb.CCFfactor / 100, 2) * (CCF1 + CCF2) + ssb.CCFfactor / 100 * (SEd1 + SEd2) / 2f);
            }            
            return result;
        }

        /// <summary>
        /// Converts T2 to years by dividing by that unit's count per year: index 1 months, 2 weeks,
        /// 3 days, 4 hours, 5 minutes, 6 seconds. For example, 24 with index 4 becomes 24/8760
        /// years, which the caller turns back into 24 hours. Index 0 and unknown indexes leave T2
        /// as is.
        /// </summary>
        private static double GetT2(Subsystem sb)
        {
            switch (sb.T2Index)
            {
                case 0:
                    return sb.T2;
                case 1:
                    return sb.T2 / 12f;
                case 2:
                    return sb.T2 / 52f;
                case 3:
                    return sb.T2 / 365f;
                case 4:
                    return sb.T2 / 8760f;
                case 5:
                    return sb.T2 / 525600f;
                case 6:
                    return sb.T2 / (365f * 24f * 3600f);
                default:
                    return sb.T2;
            }     
        }     
    }

}
