/*
 * BinderElement is the base for every part of a binder. Each holds the CalcEngineMediator it was
 * constructed with and a per-instance, case-insensitive bag of extended properties. That bag is
 * created lazily on first use. Property reads can fall back to a static lookup that subclasses
 * supply, and the base version of that lookup throws. The file also defines the event args that
 * ResolveBinderTemplate handlers use to return a template to the binder.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;

using FenteDor.Core;
using FenteDor.Forms.StaticData;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// The binder raises the event with this object and reads Template back after the handlers
    /// return. Template is null unless a handler sets it.
    /// </summary>
    public class ResolveBinderTemplateEventArgs : EventArgs
    {
        private Binder _binder;
        private Template _template;

        public ResolveBinderTemplateEventArgs(Binder binder)
        {
            _binder = binder;
        }

        public Binder Binder
        {
            get { return _binder; }
        }

        public Template Template
        {
            get
            {
                return _template;
            }
            set
            {
                _template = value;
            }
        }
    }

    /// <summary>
    /// Defines the abstract methods that all elements of a Binder must implement.
    /// </summary>
    public abstract class BinderElement
    {
        /// <summary>
        /// The mediator is given once at construction and never replaced. Elements built on the
        /// same mediator share its state.
        /// </summary>
        private CalcEngineMediator _cem;

        private object _syncObject = new object();
        //only initialize this dictionary when we have to.
        private Dictionary<string, object> _instanceExtendedProperties;

        internal BinderElement(CalcEngineMediator mediator)
        {
            _cem = mediator;
        }

        /// <summary>
        /// The dictionary is created on first access, including access by a read, under
        /// double-checked locking on _syncObject. Keys use ordinal, case-insensitive comparison.
        /// </summary>
        private Dictionary<string, object> InstanceExtendedProperties
        {
            get
            {
                if (_instanceExtendedProperties == null)
                {
                    lock (_syncObject)
                    {
                        if (_instanceExtendedProperties == null)
                        {
                            _instanceExtendedProperties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                        }
                    }
                }

                return _instanceExtendedProperties;
            }
        }

        internal CalcEngineMediator Mediator
        {
            get { return _cem; }
        }

        /// <summary>
        /// The base class has no static properties, so it always throws EngineException. Subclasses
        /// override this to expose them.
        /// </summary>
        protected virtual object GetStaticExtendedPropertyValue(string propertyName)
        {
                        throw new EngineException("Static ExtendedProperties are not available on the class {0}", GetType().Name);
        }

        public abstract Uri ToUri(bool useNames);

        public Uri ToUri()
        {
            return ToUri(false);
        }

        public object GetExtendedPropertyValue(string propertyName)
        {
            return GetExtendedPropertyValue(propertyName, ExtendedPropertyKind.Unknown);
        }

        /// <summary>
        /// Instance lookups return null for a missing name. Unknown tries the instance bag first
        /// and then falls back to the static lookup, which can throw. Any other kind value throws
        /// EngineException.
        /// </summary>
        public object GetExtendedPropertyValue(string propertyName, ExtendedPropertyKind kind)
        {
            object result;

            switch (kind)
            {
                case ExtendedPropertyKind.Static:
                    return GetStaticExtendedPropertyValue(propertyName);
                case ExtendedPropertyKind.Instance:
                    InstanceExtendedProperties.TryGetValue(propertyName, out result);
                    return result;
                case ExtendedPropertyKind.Unknown:
                    if (InstanceExtendedProperties.TryGetValue(propertyName, out result))
                    {
                        return result;
                    }
                    else
                    {
                        return GetStaticExtendedPropertyValue(propertyName);
                    }
                default:
                    throw new EngineException("Unknown ExtendedPropertyKind {0}", kind.ToString());
            }
        }

        public void SetExtendedPropertyValue(string propertyName, object propertyValue)
        {
            // An existing value under the same name, in any letter case, is overwritten.
            InstanceExtendedProperties[propertyName] = propertyValue;
        }

        public void RemoveExtendedProperty(string propertyName)
        {
            // Removing a name that is not present does nothing.
            InstanceExtendedProperties.Remove(propertyName);
        }
    }
}
