using FenteDor.Forms.Core;

namespace FenteDor.Forms.Core
{
    /// <summary>
    /// Manages global service references for Forms.
    /// </summary>
    public static class ServiceManager
    {
        /// <summary>
        /// The configuration is read once, when Nested is first needed. A failure there surfaces as
        /// TypeInitializationException and is not retried for the rest of the AppDomain's life.
        /// </summary>
        private static class Nested
        {
            /// <summary>
            /// Core references used by the form management engine.
            /// </summary>
            public static ServiceConfiguration Instance = ServiceConfiguration.GetConfig();
        }

        /// <summary>
        /// Gets the service configuration instance.
        /// </summary>
        private static ServiceConfiguration Instance
        {
            get { return Nested.Instance; }
        }

        /// <summary>
        /// Returns the service object associated with the specified name.
        /// </summary>
        /// <param name="name">The key that identifies the service object to return.</param>
        public static object GetObject(string name)
        {
            // Lookup and existence rules for a name belong to ServiceConfiguration, including what
            // an unknown name returns.
            return Instance.GetService(name);
        }

        /// <summary>
        /// Returns true if an object (service) associated with the specified name exists, false otherwise.
        /// </summary>
        /// <param name="name">The key that identifies the service object to returns information about.</param>
        public static bool ObjectExists(string name)
        {
            return Instance.ServiceExists(name);
        }
    }
}
