using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

namespace FenteDor.Forms.StaticData
{
    internal static class FeatureRegistry
    {
        #region Private Data
        /// <summary>
        /// The internal data store of all registered Features,
        /// indexed by the primary and secondary keys of Type and Value.
        /// </summary>
        private static Dictionary<int, Dictionary<int, Feature>> _featureRegistry = new Dictionary<int, Dictionary<int, Feature>>();
        #endregion

        #region Public Methods

        /// <summary>
        /// Registers the provided type as a container of features.
        /// </summary>
        /// <remarks>
        /// If the provided type hasn't been registered before,
        /// a reference to each static field of the class is stored.
        /// </remarks>
        /// <param name="scope"></param>
        /// <param name="type"></param>
        public static void RegisterFeatures(int scope, Type type)
        {
            // Make sure that the type that was passed in is a class that
            // inherits from the base class that features must subclass.
            Type featureBaseClassType = typeof(Features);
            // Features itself is accepted as well as its subclasses; anything else throws.
            bool isValidType = type == featureBaseClassType || type.IsSubclassOf(featureBaseClassType);
            if (!isValidType)
            {
                throw new StaticDataManagerException("Attempt to register the type {0} in the FeatureRegistry when it is not a sub-class the type {1}.",
                    type.Name, typeof(Features).Name);
            }

            // If the scope has already been registered, don't re-register it.
            if (_featureRegistry.ContainsKey(scope))
            {
                return;
            }

            // Get all fields for the type
            FieldInfo[] fields = type.GetFields();
            // If there are no fields in the class, there are no Features to register.
            if (fields.Length == 0)
                return;

            Dictionary<int, Feature> scopedRegistry;
            if (!_featureRegistry.TryGetValue(scope, out scopedRegistry))
            {
                scopedRegistry = new Dictionary<int, Feature>();
                _featureRegistry[scope] = scopedRegistry;
            }

            Feature feature;
            Type featureType = typeof(Feature);

            foreach (FieldInfo field in fields)
            {
                if (field.IsStatic)
                {
                    // The subclass test is on the containing type, not the field, so in practice
                    // only fields typed exactly Feature are registered.
                    bool isFieldFeature = field.FieldType == featureType || type.IsSubclassOf(featureType);
                    if (isFieldFeature)
                    {
                        feature = (Feature)field.GetValue(null);
                        // A later field with the same Value replaces the earlier one in this
                        // scope; a null field value throws NullReferenceException here.
                        scopedRegistry[feature.Value] = feature;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the Feature that corresponds to the provided scope and value.
        /// </summary>
        /// <returns>The requested feature, or Feature.None if no feature satisfies the request.</returns>
        public static Feature GetFeature(int scope, int value)
        {
            Feature feature = null;

            Dictionary<int, Feature> scopedRegistry;
            if (!_featureRegistry.TryGetValue(scope, out scopedRegistry))
            {
                // Unknown scopes and values both yield Features.None rather than null.
                return Features.None;
            }

            if (!scopedRegistry.TryGetValue(value, out feature))
            {
                return Features.None;
            }

            return feature;
        }
        #endregion
    }
}
