/*
 * Carries one boolean, IsVDMAExportEnabled, which defaults to false; the Serializable attribute
 * and the empty public constructor let serializers create and fill instances.
 */
using System;

namespace EVRIVIK.Utilities
{
    [Serializable()]
    public class ExportOptions
    {
        #region ----------------------------------     Property     -----------------------------------------
        public bool IsVDMAExportEnabled
        {
            get;set;
        }
        #endregion

        #region-------------------------------------------- constructor --------------------------------------------
        public ExportOptions()
        {
        }
        #endregion
    }
}
