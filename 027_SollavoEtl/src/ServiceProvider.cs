/*
 * Registry of service objects keyed first by type and then by name, with "Default" used when no
 * name is given. Looking up a missing type or name returns null rather than throwing.
 */
using System;
using System.Collections.Generic;
using Sollavo.Core;
using Sollavo.Core.Diagnostics;


namespace Sollavo.Etl
{
    /// <summary>
    /// Experimental and transitional class that will allow users to register a service informally/dynamically.
    /// </summary>
    public class ServiceProvider : IServiceProvider
    {
        /// <summary>
        /// The outer key is the exact service type; the inner names are case-insensitive.
        /// </summary>
        private readonly IDictionary<Type, IDictionary<string, object>> _services = new Dictionary<Type, IDictionary<string, object>>();
        public const string DefaultServiceName = "Default";
        private static readonly ILog Log = LogFactory.GetCurrentClassLogger();

        public object GetService( Type serviceType, string name = DefaultServiceName )
        {
            var serviceDict = _services.TryFind( serviceType );
            if ( !serviceDict.IsSuccess ) return null;
            var service = serviceDict.Value.TryFind( name );
            return service.IsSuccess ? service.Value : null;
        }

        public void RegisterService( Type serviceType, object service, string name = DefaultServiceName )
        {
            // The name dictionary for a type is created on the first registration of that type.
            var serviceDict = _services.GetOrAdd( serviceType, () => new Dictionary<string, object>( StringComparer.OrdinalIgnoreCase ) );
            // A second registration with the same type and name replaces the first.
            serviceDict[name] = service;
            Log.Info( "Registered EtlEngineService of type {0} with name {1}", serviceType.FullName, name );
        }

        public TService GetService<TService>( string name = DefaultServiceName )
        {
            // Casts the stored object; a missing service gives null for reference types.
            return (TService)GetService( typeof( TService ), name );
        }

        public void RegisterService<TService>( TService service, string name = DefaultServiceName )
        {
            RegisterService( typeof( TService ), service, name );
        }
    }
}
