using System;
using System.Runtime.Serialization;

namespace EVRIVIK.Project.License
{
    /// <summary>
    /// Exception for a rejected license key. It carries the license file name and the key next to
    /// the message. Both can also be set after construction. With the parameterless constructor
    /// both stay null until they are set.
    /// </summary>
    public class InvalidKeyException : Exception, ISerializable
    {
        private string _FileName;
        private string _key;
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public InvalidKeyException()
            : base()
        {

        }
        /// <summary>
        /// The message goes to Exception, while the file name and key are kept only in this class's
        /// fields.
        /// </summary>
        public InvalidKeyException(string message, string fileName, string key)
            : base(message)
        {
            _key = key;
            _FileName = fileName;
        }
        public InvalidKeyException(string message, Exception inner, string fileName, string key)
            : base(message, inner)
        {
            _key = key;
            _FileName = fileName;
        }

        /// <summary>
        /// Restores the base exception from serialization data. The file name and key come from the
        /// extra arguments, not from info.
        /// </summary>
        public InvalidKeyException(SerializationInfo info, StreamingContext context, string fileName, string key)
            : base(info, context)
        {
            _key = key;
            _FileName = fileName;
        }
    }
}
