/*
 * Exception for a secret that failed to decrypt, with the usual message and inner-exception
 * constructors.
 */
using System;

namespace Melrilix.SyncCore
{
    [Serializable]
    class SecretDecryptionFailedException : Exception
    {
        public SecretDecryptionFailedException() { }
        public SecretDecryptionFailedException(string message) : base(message) { }
        public SecretDecryptionFailedException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Serialization constructor that lets the [Serializable] type be rebuilt from serialized
        /// data.
        /// </summary>
        protected SecretDecryptionFailedException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }

}
