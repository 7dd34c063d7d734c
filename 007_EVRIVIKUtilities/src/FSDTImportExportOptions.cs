using System;

namespace EVRIVIK.Utilities
{
    /// <summary>
    /// Class FSDTImportExportOptions.cs
    /// </summary>
    public static class FSDTImportExportOptions
    {
        /// <summary>
        /// Initializes the <see cref="FSDTImportExportOptions"/> class.
        /// </summary>
        static FSDTImportExportOptions()
        {
            // Default stays false when the options file is missing or reading it throws, so VDMA
            // export is off unless the file enables it.
            bool isVDMAExportEnabled = false;
            try
            {
                if (SCTcommon.IsFSDTOptionsFileAvailable())
                {
                    isVDMAExportEnabled = SCTcommon.GetExportOptions().IsVDMAExportEnabled;
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading the options is swallowed; the static constructor must
                // not throw or the whole type becomes unusable.
                ex.Message.ToString();
            }

            // Assigned once at type load; later changes to the options file are not picked up
            // unless the property is set again.
            IsVDMAExportEnabled = isVDMAExportEnabled;
        }

        /// <summary>
        /// Gets or sets where to enable VDMA Export
        /// True to enable
        /// False to disable
        /// </summary>
        public static bool IsVDMAExportEnabled { get; set; }
    }
}
