using System;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace EVRIVIK.Project.License
{
    /// <summary>
    /// Exception for a failed license registration that carries the key involved next to the
    /// message. The key stays null when the parameterless constructor is used, unless it is set
    /// through Key.
    /// </summary>
    public class LicenseRegistrationException : Exception, ISerializable
    {
        private string _FileName;
        private string _key;
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public LicenseRegistrationException()
            : base()
        {

        }
        public LicenseRegistrationException(string message, string key)
            : base(message)
        {
            _key = key;
        }
        public LicenseRegistrationException(string message, Exception inner, string key)
            : base(message, inner)
        {
            _key = key;
        }

        public LicenseRegistrationException(SerializationInfo info, StreamingContext context, string fileName, string key)
            : base(info, context)
        {
            _key = key;
        }
    }

}
