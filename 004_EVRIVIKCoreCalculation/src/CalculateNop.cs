namespace EVRIVIK.CoreCalculation
{
    /// <summary>
    /// Provides Functionality for Calculation of Nop
    /// </summary>
    public static class CalculateNop
    {
        /// <summary>
        /// Calculates Nop (sec)
        /// </summary>
        /// <param name="d_op">D_op</param>
        /// <param name="h_op">H_op</param>
        /// <param name="t_cycles">T_cycles</param>
        /// <returns>Calculated Nop (sec)</returns>
        public static double GetNop(double d_op, double h_op, double t_cycles)
        { 
            // Operations per year: days times hours times 3600 seconds divided by the cycle time
            // in seconds; 220 days, 16 h, 60 s gives 211200.
            return d_op*h_op*3600/t_cycles;
        }
    }
}
