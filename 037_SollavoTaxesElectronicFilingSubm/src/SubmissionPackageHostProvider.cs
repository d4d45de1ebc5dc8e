/*
 * Builds the list of available submission packages. The list starts with a default host over
 * DefaultSubmissionPackage, followed by one host for each plug-in type found in files matching
 * "??.*.Submission.dll" in the plug-in directory. The list is created lazily on the first read of
 * SubmissionPackages and refilled in place by Reload. SubmissionPackageHelper creates a new
 * provider for each lookup, so every lookup rescans and reloads the plug-in directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core.Attributes;

namespace Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core
{
    public class SubmissionPackageHostProvider : ISubmissionPackageHostProvider
    {
        /// <summary>
        /// Null until first use, which is how the getter knows to load.
        /// </summary>
        private List<ISubmissionPackageHost> submissionPackages;

        public List<ISubmissionPackageHost> SubmissionPackages
        {
            get
            {
                if (submissionPackages == null)
                {
                    Reload();
                }

                return submissionPackages;
            }
        }

        public void Reload()
        {
            if (submissionPackages == null)
            {
                submissionPackages = new List<ISubmissionPackageHost>();
            } else
            {
                // Clearing the existing list instead of replacing it means callers already holding
                // the list see the reloaded contents.
                submissionPackages.Clear();
            }

            // Load the defaults:
            submissionPackages.Add(new SubmissionPackageHost());

            // Load any available default plugins:
            IEnumerable<Assembly> assemblies = LoadPlugInAssemblies();
            // Plug-ins are added after the default, so the helper's search, which stops at the
            // first key match, reaches the default host first.
            IEnumerable<ISubmissionPackage> plugins = GetPlugIns(assemblies);

            foreach (ISubmissionPackage submissionPackage in plugins)
            {
                submissionPackages.Add(new SubmissionPackageHost(submissionPackage));
            }
        }

        /// <summary>
        /// Returns the list of type candidates that are valid plugins.
        /// </summary>
        public IEnumerable<ISubmissionPackage> GetPlugIns(IEnumerable<Assembly> assemblies)
        {
            List<Type> allAvailableTypes = new List<Type>();
            foreach (Assembly currentAssembly in assemblies)
            {
                // GetTypes throws ReflectionTypeLoadException if any type in an assembly fails to
                // load, which stops the whole reload.
                allAvailableTypes.AddRange(currentAssembly.GetTypes());
            }
            List<Type> availableTypes = allAvailableTypes.FindAll(t =>
            {
                List<Type> interfaces = new List<Type>(t.GetInterfaces());
                object[] attribs = t.GetCustomAttributes(typeof(SubmissionPackagePluginAttribute), true);
                // The attribute may come from a base class because inherit is true. The interface
                // may also be implemented through a base class, since GetInterfaces includes
                // inherited interfaces.
                return attribs != null && attribs.Length > 0 && interfaces.Contains(typeof(ISubmissionPackage));
            });
            // ConvertAll runs immediately, so every matching type is instantiated here. Each one
            // needs a public parameterless constructor, or Activator throws.
            return 
                availableTypes.ConvertAll<ISubmissionPackage>(
                    t => Activator.CreateInstance(t) as ISubmissionPackage);
        }

        private IEnumerable<Assembly> LoadPlugInAssemblies()
        {
            // Plain concatenation, so the setting must begin with a directory separator; the
            // result is resolved from the assembly location, not the process's current directory.
            var pluginDir = Path.GetDirectoryName(typeof(SubmissionPackageHostProvider).Assembly.Location) + Properties.Settings.Default.PluginDir;
            // GetFiles throws DirectoryNotFoundException if this directory does not exist.
            var d = new DirectoryInfo(pluginDir);
            // "??" matches exactly two characters before the first dot, for example
            // "CA.efile.state.Submission.dll".
            var pluginCandidates = d.GetFiles(@"??.*.Submission.dll");
            var assemblies = new List<Assembly>();

            // LoadFile loads each file from its exact path; loading the same path again within the
            // process is expected to return the assembly already loaded.
            assemblies.AddRange(from file in pluginCandidates select Assembly.LoadFile(file.FullName));
            return assemblies;
        }
    }
}
