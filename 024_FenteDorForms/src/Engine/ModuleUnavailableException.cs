using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace FenteDor.Forms.Engine
{
    /// <summary>
    /// Exception thrown when a module is unavailable or not loadable for some reason
    /// </summary>
    [Serializable()]
    public class ModuleUnavailableException : Exception
    {
        #region Instance data
        /// <summary>
        /// Starts empty, so UnavailableModules is never null on an instance built by a public
        /// constructor.
        /// </summary>
        private List<string> _unavailableModules = new List<string>();
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of the ModuleUnavailableException class
        /// </summary>
        public ModuleUnavailableException() : base() { }

        /// <summary>
        /// Creates a new instance of the ModuleUnavailableException class with the specified exception message
        /// </summary>
        /// <param name="message">Exception message</param>
        public ModuleUnavailableException(string message) : base(message) { }

        /// <summary>
        /// Creates a new instance of the ModuleUnavailableException class with the specified exception message and inner exception
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="inner">Inner exception</param>
        public ModuleUnavailableException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Creates a new instance of the ModuleUnavailableException class with the specified exception message and unavailable module names
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="moduleNames">Unavailable module names</param>
        public ModuleUnavailableException(string message, IEnumerable<string> moduleNames) : base(message) 
        {
            // Null names leave the list empty rather than throwing.
            if (moduleNames != null)
            {
                // The names are copied here, so later changes to the source sequence do not affect
                // the exception.
                this._unavailableModules.AddRange(moduleNames);
            }
            return;
        }

        /// <summary>
        /// Initializes a new instance of the ModuleUnavailableException class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected ModuleUnavailableException(SerializationInfo info, StreamingContext context) : base (info, context)
        {
            //Load custom data here
            this._unavailableModules = (List<string>)info.GetValue("moduleList", typeof(List<string>));
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the collection of unavailable module names that resulted in this exception
        /// </summary>
        public ICollection<string> UnavailableModules
        {
            // Returns the live list; modules added through it are also serialized.
            get { return this._unavailableModules; }
        }

        #region ISerializable Members

        /// <summary>
        /// Modify the serialization info to add custom properties to be serialized
        /// </summary>
        /// <exception cref="ArgumentNullException">The info parameter is a null reference (Nothing in Visual Basic). </exception>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base fields are stored first. The "moduleList" key must match the one read by
            // the serialization constructor.
            base.GetObjectData(info, context);

            //Custom serialization data here
            info.AddValue("moduleList", this._unavailableModules);
        }

        #endregion
        #endregion

    }
}
