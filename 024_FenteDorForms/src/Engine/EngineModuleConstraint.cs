using System;

namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// The engine's own rules on adding and removing modules in a package.
    /// </summary>
    public class EngineModuleConstraint : IModuleConstraint
    {
        /// <summary>
        /// This returns true when the module is not yet loaded, and CanAddModule depends on that.
        /// </summary>
        private static bool IsModuleNotLoadedInPackage(int moduleId, Package targetPackage)
        {
            // There is no null check on the package here, so a null targetPackage throws
            // NullReferenceException. CanRemoveModule checks for null first.
            return !targetPackage.IsModuleLoaded(moduleId);
        }

        /// <summary>
        /// A module can be added only if it is not loaded in the package yet.
        /// </summary>
        public bool CanAddModule(int moduleId, Package targetPackage)
        {
            return IsModuleNotLoadedInPackage(moduleId, targetPackage);
        }

        /// <summary>
        /// A module can be removed only if it is loaded and is not the base module.
        /// </summary>
        public bool CanRemoveModule(int moduleId, Package targetPackage)
        {
            if (targetPackage == null)
            {
                throw new ArgumentNullException("targetPackage");
            }

            // A module that is not loaded cannot be removed. Without this check,
            // Package.RemoveModule would go on to dereference a null module.
            Module module = targetPackage.GetModule(moduleId);
            if (module == null)
            {
                return false;
            }

            // The base module is added by the Package constructor and must stay loaded for as long
            // as the package exists.
            if (module.IsBaseModule)
            {
                return false;
            }

            return true;
        }
    }
}
