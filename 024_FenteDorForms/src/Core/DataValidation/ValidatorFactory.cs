/*
 * Keeps a single registry that maps case-insensitive names to validators. At startup it scans its
 * own assembly for classes carrying DataValidator attributes, then adds IsMonth, IsDay and IsYear
 * as parameterized IsInIntegerRange instances. GetValidator(name) returns a shared registered
 * instance, while GetValidator(name, parameters) builds a fresh instance of the registered type
 * and adds the parameters. Further assemblies or types can be registered through Load and
 * AddValidator.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Permissions;
using System.Security.Policy;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core.DataValidation {
    public sealed class ValidatorFactory {
        /// <summary>
        /// Name to a shared instance, returned to every caller of GetValidator(name). A name like
        /// "isssn" finds "IsSSN".
        /// </summary>
        private Dictionary<string, Validator> _lookup =
            new Dictionary<string, Validator>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Name to class, used only when building parameterized instances. Names added through
        /// _AddValidator never appear here.
        /// </summary>
        private Dictionary<string, Type> _typeLookup =
            new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Created during static initialization, so the scan runs on first use of the class.
        /// </summary>
        private static ValidatorFactory _instance = new ValidatorFactory();

        private ValidatorFactory() {
            InitBuiltins();
        }

        private void InitBuiltins() {
            // The scan must run first, because the three additions below find IsInIntegerRange
            // through _typeLookup.
            ScanAndAddValidators(Assembly.GetExecutingAssembly());
            #region Additional Validators
            ValidatorParameter[] monthParams = {
                new ValidatorParameter("r1", 1, 12,
                                       "The value is not a valid Month") };
            _AddValidator("IsMonth", "IsInIntegerRange", monthParams);

            ValidatorParameter[] dayParams = {
                new ValidatorParameter("r1", 1, 31,
                                       "The value is not a valid Day") };
            _AddValidator("IsDay", "IsInIntegerRange", dayParams);

            ValidatorParameter[] yearParams = {
                new ValidatorParameter("r1", 0, 9999,
                                       "The value is not a valid Year") };
            _AddValidator("IsYear", "IsInIntegerRange", yearParams);

            #endregion

        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a name already present, either from the scan
        /// or from an earlier call.
        /// </summary>
        private Validator _AddValidator(string name, string rootValidator, ValidatorParameter[] parameters) {
            Validator validator = _GetValidator(rootValidator, parameters);
            _lookup.Add(name, validator);
            return validator;
        }

        private Validator _GetValidator(string name) {
            Validator validator;
            // An unknown name throws a plain Exception naming it.
            if (!_lookup.TryGetValue(name, out validator)) {
                throw new Exception(String.Format("No Validator named {0} can be found.", name));
            }
            return validator;
        }

        [ReflectionPermission(SecurityAction.Demand, MemberAccess = true), SecurityPermission(SecurityAction.Demand, UnmanagedCode = true)]
        private Validator _GetValidator(string name, ValidatorParameter[] parameters) {
            // An unknown name throws KeyNotFoundException. So do IsMonth, IsDay and IsYear, which
            // exist only in _lookup.
            Type type = _typeLookup[name];
            // A new instance per call keeps one caller's parameters from reaching another.
            Validator validator = (Validator)Activator.CreateInstance(type);
            foreach (ValidatorParameter parameter in parameters) {
                validator.AddParameter(parameter);
            }
            return validator;
        }

        /// <summary>
        /// Returns how many names the type registered, or 0 when it has no DataValidator attribute.
        /// A type with attributes that does not derive from Validator throws
        /// InvalidOperationException.
        /// </summary>
        private int AddValidatorFromType(Type type) {
            object[] attributes = type.GetCustomAttributes(typeof(DataValidatorAttribute), false);
            int iCount = 0;
            if (attributes.Length > 0) {
                if (!type.IsSubclassOf(typeof(Validator))) {
                    throw new InvalidOperationException(
                        String.Format(Resources.ValidatorTypeMustBeSubclassofValidator, typeof(Validator).FullName));
                }
                Validator validator;
                foreach (DataValidatorAttribute attribute in attributes) {
                    validator = (Validator)Activator.CreateInstance(type);
                    // The indexer overwrites silently, so a later type claiming the same name
                    // replaces the earlier one in both dictionaries.
                    _lookup[attribute.Name] = validator;
                    _typeLookup[attribute.Name] = type;
                    ++iCount;
                }
            }
            return iCount;
        }

        private void ScanAndAddValidators(Assembly assembly) {
            Type[] TypeList = assembly.GetTypes();
            foreach (Type type in TypeList) {
                AddValidatorFromType(type);
            }
        }

        /// <summary>
        /// Registers a parameterized instance of rootValidator under a new name. It throws if the
        /// name is taken or if rootValidator has no registered type.
        /// </summary>
        public static Validator AddValidator(string name, string rootValidator, ValidatorParameter[] parameters) {
            return _instance._AddValidator(name, rootValidator, parameters);
        }

        public static int AddValidator(Type type) {
            return _instance.AddValidatorFromType(type);
        }

        public static Validator GetValidator(string name) {
            return _instance._GetValidator(name);
        }

        public static Validator GetValidator(string name, ValidatorParameter[] parameters) {
            return _instance._GetValidator(name, parameters);
        }

        public static void Load(Assembly assemblyToLoad) {
            _instance.ScanAndAddValidators(assemblyToLoad);
        }

        [SecurityPermission(SecurityAction.Demand, ControlEvidence = true),
         ReflectionPermission(SecurityAction.Demand, MemberAccess = true)]
        public static void Load(string assemblyName) {
            Assembly loadAssembly = null;
            // If any loaded assembly already has this simple name (compared case-insensitively),
            // the method returns without scanning it. An assembly that is loaded but never scanned
            // must be passed to Load(Assembly) instead.
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
                if (string.Compare(assembly.GetName().Name, assemblyName,
                                   StringComparison.OrdinalIgnoreCase) == 0) {
                    return;
                }
            }
            loadAssembly = Assembly.Load(assemblyName, new Evidence(Assembly.GetCallingAssembly().Evidence));
            Load(loadAssembly);
        }
    }
}
