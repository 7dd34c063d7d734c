namespace EVRIVIK.Project.ViewModel
{
    public class SIL
    {
        /*
        * This class defines the SIL range for IEC 62061.
        * PFHd is used to check the SIL of the safety function.
        * The ranges as per the standard
        */

        public string Expr1 { get; set; }
        /// <summary>
        /// Second expression string; like Expr1, stored as is.
        /// </summary>
        public string Expr2 { get; set; }
    }
}
