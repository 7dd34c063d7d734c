// STAND-IN: the validator of licence files (.dclic) for offline activation. The licence file
// format and the key algorithm are not available, so every file is refused with an
// InvalidKeyException; nothing is copied.
namespace EVRIVIK.Project.License
{
    /// <summary>
    /// Validates a licence file for offline activation (stand-in, always refuses).
    /// </summary>
    public class LicenseKeyValidator
    {
        private const string Refused = "The licence file cannot be validated: licence files are not supported in this build.";

        private readonly string _file;

        public LicenseKeyValidator(string file)
        {
            _file = file;
        }

        /// <summary>
        /// Whether the licence file was issued for key. Refuses every file.
        /// </summary>
        public bool IsSameKey(string key)
        {
            throw new InvalidKeyException(Refused, _file, key);
        }

        /// <summary>
        /// Validates the licence file and copies it into place. Refuses every file.
        /// </summary>
        public void ValidateFileAndCopy()
        {
            throw new InvalidKeyException(Refused, _file, "");
        }
    }
}
