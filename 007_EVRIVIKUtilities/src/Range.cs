using System;
using System.Collections.Generic;

namespace EVRIVIK.Utilities
{
    /// <summary>
    /// Integer sequences and half-open range checks.
    /// </summary>
    public static class Range
    {
        /// <summary>
        /// Half-open interval: limit1 is included and limit2 is excluded, so IsInRange(1, 2, 2) is
        /// false.
        /// </summary>
        public static bool IsInRange(double limit1, double limit2, double value)
        {
            if (value >= limit1 && value < limit2)
                return true;
            return false;
        }

        /// <summary>
        /// int range - returns an enumeration of increments of 1 from 0 to range
        /// </summary>
        /// <param name="intRange"></param>
        /// <returns></returns>
        internal static List<int> get(int intRange)
        {
            // A zero or negative intRange yields an empty list.
            List<int> lstRetVals = new List<int>();
            for (int iCounter = 0; iCounter < intRange; iCounter++)
            {
                lstRetVals.Add(iCounter);
            }
            return lstRetVals;
        }

        /// <summary>
        /// int range [lower..upper) - returns an enumeration of increments of 1 from lower to upper
        /// </summary>
        /// <param name="intLowerRange"></param>
        /// <param name="intUpperRange"></param>
        /// <returns></returns>
        public static List<int> get(int intLowerRange, int intUpperRange)
        {
            List<int> lstRetVals = new List<int>();
            // The upper bound is excluded: get(2, 5) returns 2, 3, 4.
            for (int iCounter = intLowerRange; iCounter < intUpperRange; iCounter++)
            {
                lstRetVals.Add(iCounter);
            }
            return lstRetVals;
        }

        /// <summary>
        /// Enumeration between two integers using a int step - returns an enumeration of increments of intStep from lower to upper
        /// </summary>
        /// <param name="intLowerRange"></param>
        /// <param name="intUpperRange"></param>
        /// <param name="intStep"></param>
        /// <returns></returns>
        public static List<int> get(int intLowerRange, int intUpperRange, int intStep)
        {
            List<int> lstRetVals = new List<int>();
                // Ascending output needs a positive step and descending output needs a negative
                // one. Any other combination, including a zero step or equal bounds, returns an
                // empty list. get(10, 0, -3) returns 10, 7, 4, 1.
                if (intLowerRange < intUpperRange && intStep > 0 )
                {
                    for (int iCounter = intLowerRange; iCounter < intUpperRange; iCounter += intStep)
                    {
                        lstRetVals.Add(iCounter);
                    }
                }
                else if (intLowerRange > intUpperRange && intStep < 0 )
                {
                    for (int iCounter = intLowerRange; iCounter > intUpperRange; iCounter += intStep)
                    {
                        lstRetVals.Add(iCounter);
                    }
                }
            return lstRetVals;
        }
        
        
        
    }
}
