/*
 * Event data holding one flag that is fixed at construction and can only be read afterwards,
 * through IsSeftCalculation.
 */
using System;

namespace EVRIVIK.Utilities
{
    public class EVRIVIKEventArgs : EventArgs
    {
        bool isSelfCalculation = false;

        public EVRIVIKEventArgs(bool isSelfCalc)
        {
            this.isSelfCalculation = isSelfCalc;
        }

        public bool IsSeftCalculation
        {
            get
            {
                return isSelfCalculation;
            }
        }
    }
}
