using EVRIVIK.Utilities;

namespace EVRIVIK.Project.ViewModel
{
    public class PL
    {

        /*
         * This class defines the Performance levels for IEC 62061 and ISO 13849
         * PFHd for IEC 62061 and MTTFD for  ISO 13849
         * The ranges as per the standards
         */
        #region fields
        public string Expr1 { get; set; }
        /// <summary>
        /// Holds the second of the two expressions as a string; no parsing or checking is done
        /// here.
        /// </summary>
        public string Expr2 { get; set; }

         #endregion fields

    }
}
