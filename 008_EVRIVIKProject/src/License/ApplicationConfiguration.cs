using EVRIVIK.Utilities;
namespace EVRIVIK.Project.License
{
    /// <summary>
    /// Holds a process-wide licence mode flag. It starts as true in the static constructor, and any
    /// code in the assembly can change it.
    /// </summary>
    internal static class ApplicationConfiguration
    {
        private static bool _isLicenceMode;
        
        static ApplicationConfiguration()
        {
            _isLicenceMode = true;
        }

        public static bool IsLicenceMode
        {
            get
            {
                return _isLicenceMode;
            }
            set
            {
                _isLicenceMode = value;
            }
        }
    }
}
