using System;
using FenteDor.Forms.Serialization;

namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// Contains information that defines the context in which the binder graph should be loaded
    /// </summary>
    public sealed class BinderLoadContext
    {
        #region Instance data

        /// <summary>
        /// Null means no binder type is chosen. Any other value must be Binder or a subclass of it.
        /// </summary>
        private Type _binderType;
        /// <summary>
        /// All three error behaviours default to ThrowException.
        /// </summary>
        private BinderLoadErrorBehavior _moduleLoadErrorBehavior = BinderLoadErrorBehavior.ThrowException;
        private BinderLoadErrorBehavior _formLoadErrorBehavior = BinderLoadErrorBehavior.ThrowException;
        private BinderLoadErrorBehavior _entryLoadErrorBehavior = BinderLoadErrorBehavior.ThrowException;
        private string _packageName = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new instance of the BinderLoadContext class
        /// </summary>
        /// <param name="packageName">Tax package that is being loaded into the binder</param>
        /// <param name="binderType">Type of binder to create when loading</param>
        /// <param name="moduleLoadErrorBehavior">What to do when an error occurs loading module data</param>
        /// <param name="formLoadErrorBehavior">What to do when an error occurs loading form data</param>
        /// <param name="entryLoadErrorBehavior">What to do when an error occurs loading entry data</param>
        public BinderLoadContext(string packageName, Type binderType, BinderLoadErrorBehavior moduleLoadErrorBehavior, BinderLoadErrorBehavior formLoadErrorBehavior, BinderLoadErrorBehavior entryLoadErrorBehavior)
        {
            // Null passes this check. A type not assignable to Binder is rejected, with its name
            // in the message.
            if (binderType != null && !typeof(Binder).IsAssignableFrom(binderType))
            {
                throw new EngineException(Properties.Resources.InvalidBinderTypeInBinderLoadContext, binderType.ToString());
            }

            // A null package name becomes empty, so PackageName never returns null.
            this._packageName = packageName ?? string.Empty;
            this._binderType = binderType;
            this._moduleLoadErrorBehavior = moduleLoadErrorBehavior;
            this._formLoadErrorBehavior = formLoadErrorBehavior;
            this._entryLoadErrorBehavior = entryLoadErrorBehavior;
        }

        /// <summary>
        /// Creates a new instance of the BinderLoadContext class
        /// </summary>
        /// <param name="packageName">Tax package that is being loaded into the binder</param>
        public BinderLoadContext(string packageName) : this(packageName, null, BinderLoadErrorBehavior.ThrowException, BinderLoadErrorBehavior.ThrowException, BinderLoadErrorBehavior.ThrowException) { }

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the behavior when an error occurs loading module information
        /// </summary>
        public BinderLoadErrorBehavior ModuleLoadErrorBehavior
        {
            get { return _moduleLoadErrorBehavior; }
            // The error behaviours can change after construction; the package name and binder type
            // cannot.
            set { _moduleLoadErrorBehavior = value; }
        }

        /// <summary>
        /// Gets or sets the behavior when an error occurs loading form information
        /// </summary>
        public BinderLoadErrorBehavior FormLoadErrorBehavior
        {
            get { return _formLoadErrorBehavior; }
            set { _formLoadErrorBehavior = value; }
        }

        /// <summary>
        /// Gets or sets the behavior when an error occurs loading entry information
        /// </summary>
        public BinderLoadErrorBehavior EntryLoadErrorBehavior
        {
            get { return _entryLoadErrorBehavior; }
            set { _entryLoadErrorBehavior = value; }
        }

        /// <summary>
        /// Gets the name of the package being loaded into the binder
        /// </summary>
        public string PackageName
        {
            get { return this._packageName; }
        }

        /// <summary>
        /// Gets the type of binder to create when loading
        /// </summary>
        public Type BinderType
        {
            get { return this._binderType; }
        }
        #endregion
    }
}
