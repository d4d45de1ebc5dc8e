using System;
using System.Reflection;

namespace FenteDor.Core
{
    /// <summary>
    /// Contains a set of static (<c>Shared</c> in VB.NET) utility functions for working with .NET
    /// assemblies.
    /// </summary>
    public sealed class AssemblyUtils
    {
        #region Constructor(s)

        // This class should, at most, contain a static constructor. Everything should be
        // accessed through static methods and the singleton pattern is not
        // required.
        private AssemblyUtils()
        {
        }

        #endregion

        /// <summary>
        /// Iterates over all of the currently loaded assemblies and invokes the specified callback.
        /// </summary>
        public static void CallForLoadedAssemblies(AssemblyLoadEventHandler handler)
        {
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }

            // The handler gets a null sender and runs once per assembly loaded at this moment;
            // assemblies loaded later are not reported.
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                handler(null, new AssemblyLoadEventArgs(asm));
            }
        }

        /// <summary>
        /// Gets the specified loaded assembly.
        /// </summary>
        /// <param name="name">The name of the assembly to get.</param>
        /// <param name="isFullName">if set to <c>true</c> [is full name].</param>
        /// <returns></returns>
        public static Assembly GetAssembly(string name, bool isFullName)
        {
            // Takes one snapshot of the loaded assemblies. The first match wins, and null is
            // returned when none match.
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();

            if (isFullName)
            {
                foreach (Assembly asm in assemblies)
                {
                    // The full-name match is exact and case-sensitive, so version, culture and
                    // public key token must all agree.
                    if (asm.FullName == name)
                    {
                        return asm;
                    }
                }
            }
            else
            {
                foreach (Assembly asm in assemblies)
                {
                    // The simple-name match ignores case and version, so any loaded version of the
                    // assembly satisfies it.
                    if (string.Compare(asm.GetName().Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return asm;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Determines whether the specified assembly name has been loaded.
        /// </summary>
        /// <param name="name">The name of the assembly to check.</param>
        /// <param name="isFullName">if set to <c>true</c> [is full name].</param>
        /// <returns>
        /// 	<c>true</c> if the specified name is loaded; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAssemblyLoaded(string name, bool isFullName)
        {
            // An empty name is rejected with the same exception as null.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            return GetAssembly(name, isFullName) != null;
        }

        /// <summary>
        /// Determines whether the specified assembly name has been loaded.
        /// </summary>
        /// <param name="name">The name of the assembly to check.</param>
        /// <returns>
        /// 	<c>true</c> if the specified assembly is loaded; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAssemblyLoaded(AssemblyName name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            // Passes the full display name, so only an exact full-name match counts.
            return IsAssemblyLoaded(name.FullName, true);
        }
    }
}
