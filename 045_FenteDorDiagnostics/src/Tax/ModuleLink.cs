/*
 * Links a diagnostic to a whole module by name; the factory demands a non-empty name, while the
 * parameterless constructor and the ModuleName setter accept any value.
 */
using System;

using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
    public class ModuleLink : IModuleLink, IDiagnosticLink
    {
        string _moduleId = string.Empty;

        public ModuleLink() { }

        public static ModuleLink CreateModuleLink(string moduleId)
        {
            // An empty string is rejected with the same ArgumentNullException as null.
            if ( moduleId == null || moduleId.Length == 0 )
                throw new ArgumentNullException("moduleId");

            return new ModuleLink() { _moduleId = moduleId };
        }

        #region IModuleLink Members

        public string ModuleName {
            get { return _moduleId; }
            set { _moduleId = value; }
        }

        #endregion
    }
}
