/*
 * A plain Exception subclass with the four standard constructors and no added state, so it can be
 * thrown and caught by type.
 */
namespace EVRIVIK.GallaDor
{ 
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class UpgradeFailedException : Exception
    {
        public UpgradeFailedException()
            : base()
        {
        }

        public UpgradeFailedException(string message)
            : base(message)
        {
        }

        public UpgradeFailedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Used by serialization to rebuild the exception.
        /// </summary>
        public UpgradeFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
