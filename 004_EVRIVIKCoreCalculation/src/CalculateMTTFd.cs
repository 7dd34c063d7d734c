namespace EVRIVIK.CoreCalculation
{
    using System;
    using System.Linq;

    /// <summary>
    /// Provides Functionality for Calculating MTTFd 
    /// </summary>
    public static class CalculateMTTFd 
    {
        /// <summary>
        /// Channel MTTFd is the reciprocal of the summed reciprocals; 20 and 20 give 10.
        /// Non-positive values are ignored, and no usable input yields 0.
        /// </summary>
        public static float GetMTTFd(float[] mttfdValues)
        {
            float mttfd = 0;

            if (mttfdValues != null)
            {
                foreach (float item in mttfdValues)
                {
                    // for MTTFd = 0 do not add element to channel
                    if (item > 0)                        
                        mttfd += 1 / item;
                }
            }


            if (mttfd == 0)
                return 0;
            else
                return 1 / mttfd;
        }


        /// <summary>
        /// Gets MTTFd from Symmetrization
        /// </summary>
        /// <param name="channel1MTTFd">Channel 1 MTTFd</param>
        /// <param name="channel2MTTFd">Channel 2 MTTFd</param>
        /// <returns>Calculated MTTFd</returns>
        public static float GetMTTFdFromSymmetrization(float channel1MTTFd, float channel2MTTFd)
        {

            // Symmetrization: two thirds of (a + b - ab/(a+b)); for 10 and 20 this is 2/3 of
            // 23.33, about 15.56. Either input at zero makes the inner reciprocal infinite.
            float symtemp = (0.6666667f) * (channel1MTTFd + channel2MTTFd - (1 / ((1 / channel1MTTFd) + (1 / channel2MTTFd))));
            return symtemp;
        }


        /// <summary>
        /// Gets MTTFd from Non Symmetrization
        /// </summary>
        /// <param name="channel1MTTFd">Channel 1 MTTFd</param>
        /// <param name="channel2MTTFd">Channel 2 MTTFd</param>
        /// <returns>Calculated MTTFd</returns>
        public static float GetMTTFdNonsymmetrization(float channel1MTTFd, float channel2MTTFd) 
        {
            return Math.Min(channel1MTTFd, channel2MTTFd);
        }

        public static float GetMttf(float rdf, float mttfd)
        {
           return rdf * mttfd;

        }

    }
}
