/*
 * Registry keyed by service type plus a name that defaults to "Default".
 */
using System;

namespace Sollavo.Etl
{
    public interface IServiceProvider
    {
        /// <summary>
        /// Optional defaults are fixed at each call site, so an unnamed registration and an unnamed
        /// lookup both use "Default" and find each other.
        /// </summary>
        object GetService(Type serviceType, string name = "Default");

        void RegisterService(Type serviceType, object service, string name = "Default");

        TService GetService<TService>(string name = "Default");

        void RegisterService<TService>(TService service, string name = "Default");
    }
}
