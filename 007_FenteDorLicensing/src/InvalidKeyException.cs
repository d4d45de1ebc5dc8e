using System;

namespace FenteDor.Licensing
{
    /// <summary>
    /// Thrown by SoftwareLicense.Parse when a key is not accepted for an authorization code.
    /// </summary>
    [Serializable]
    public class InvalidKeyException : Exception
    {
        public InvalidKeyException(string message)
            : base(message)
        {
        }
    }
}
