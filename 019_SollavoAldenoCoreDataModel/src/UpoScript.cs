using System;
namespace Sollavo.Aldeno.Core.DataModel
{
    /// <summary>
    /// This object represents the properties and methods of a UpoScript.
    /// </summary>
    [Serializable()]
    public class UpoScript : ICloneable
    {
        /// <summary>
        /// ScriptId attribute.
        /// </summary>
        protected decimal _scriptid;
        /// <summary>
        /// EntityId attribute.
        /// </summary>
        protected decimal? _entityid;
        /// <summary>
        /// DatatypeId attribute.
        /// </summary>
        protected decimal? _datatypeid;
        /// <summary>
        /// SubtypeId attribute.
        /// </summary>
        protected decimal? _subtypeid;
        /// <summary>
        /// Description attribute.
        /// </summary>
        protected string _description;
        /// <summary>
        /// ScriptName attribute.
        /// </summary>
        protected string _scriptname;
        /// <summary>
        /// PortType attribute.
        /// </summary>
        protected decimal? _porttype;
        /// <summary>
        /// RedialCount attribute.
        /// </summary>
        protected decimal? _redialcount;
        /// <summary>
        /// FailureCount attribute.
        /// </summary>
        protected decimal? _failurecount;
        /// <summary>
        /// UsageCount attribute.
        /// </summary>
        protected decimal? _usagecount;
        /// <summary>
        /// Active attribute.
        /// </summary>
        protected string _active;
        /// <summary>
        /// DatatypeIdReceive attribute.
        /// </summary>
        protected decimal? _datatypeidreceive;
        /// <summary>
        /// SubtypeIdReceive attribute.
        /// </summary>
        protected decimal? _subtypeidreceive;
        /// <summary>
        /// ClientId attribute.
        /// </summary>
        protected decimal? _clientid;
        /// <summary>
        /// Circuit attribute.
        /// </summary>
        protected string _circuit;
        /// <summary>
        /// Path attribute.
        /// </summary>
        protected string _path;
        /// <summary>
        /// Correlation attribute.
        /// </summary>
        protected string _correlation;

        /// <summary>
        /// Default constructor for a UpoScript.
        /// </summary>
        public UpoScript()
        {
        }

        /// <summary>
        /// Constructor for a UpoScript.
        /// </summary>
        /// <param name="pScriptid">ScriptId to initialize the instance with.</param>
        /// <param name="pEntityid">EntityId to initialize the instance with.</param>
        /// <param name="pDatatypeid">DatatypeId to initialize the instance with.</param>
        /// <param name="pSubtypeid">SubtypeId to initialize the instance with.</param>
        /// <param name="pDescription">Description to initialize the instance with.</param>
        /// <param name="pScriptname">ScriptName to initialize the instance with.</param>
        /// <param name="pPorttype">PortType to initialize the instance with.</param>
        /// <param name="pRedialcount">RedialCount to initialize the instance with.</param>
        /// <param name="pFailurecount">FailureCount to initialize the instance with.</param>
        /// <param name="pUsagecount">UsageCount to initialize the instance with.</param>
        /// <param name="pActive">Active to initialize the instance with.</param>
        /// <param name="pDatatypeidReceive">DatatypeIdReceive to initialize the instance with.</param>
        /// <param name="pSubtypeidReceive">SubtypeIdReceive to initialize the instance with.</param>
        /// <param name="pClientid">ClientId to initialize the instance with.</param>
        /// <param name="pCircuit">Circuit to initialize the instance with.</param>
        /// <param name="pPath">Path to initialize the instance with.</param>
        /// <param name="pCorrelation">Correlation to initialize the instance with.</param>
        public UpoScript(decimal pScriptid, decimal? pEntityid, decimal? pDatatypeid, decimal? pSubtypeid, string pDescription, string pScriptname, decimal? pPorttype, decimal? pRedialcount, decimal? pFailurecount, decimal? pUsagecount, string pActive, decimal? pDatatypeidReceive, decimal? pSubtypeidReceive, decimal? pClientid, string pCircuit, string pPath, string pCorrelation)
        {
            _scriptid = pScriptid;
            _entityid = pEntityid;
            _datatypeid = pDatatypeid;
            _subtypeid = pSubtypeid;
            _description = pDescription;
            _scriptname = pScriptname;
            _porttype = pPorttype;
            _redialcount = pRedialcount;
            _failurecount = pFailurecount;
            _usagecount = pUsagecount;
            _active = pActive;
            _datatypeidreceive = pDatatypeidReceive;
            _subtypeidreceive = pSubtypeidReceive;
            _clientid = pClientid;
            _circuit = pCircuit;
            _path = pPath;
            _correlation = pCorrelation;
        }

        /// <summary>
        /// Scriptid property.
        /// </summary>
        public virtual decimal Scriptid
        {
            get { return _scriptid; }
            set { _scriptid = value; }
        }

        /// <summary>
        /// Entityid property.
        /// </summary>
        public virtual decimal? Entityid
        {
            get { return _entityid; }
            set { _entityid = value; }
        }

        /// <summary>
        /// Datatypeid property.
        /// </summary>
        public virtual decimal? Datatypeid
        {
            get { return _datatypeid; }
            set { _datatypeid = value; }
        }

        /// <summary>
        /// Subtypeid property.
        /// </summary>
        public virtual decimal? Subtypeid
        {
            get { return _subtypeid; }
            set { _subtypeid = value; }
        }

        /// <summary>
        /// Description property.
        /// </summary>
        public virtual string Description
        {
            get { return _description; }
            set
            {
                // Null is accepted. Any non-null value longer than 80 characters throws, and the
                // old value is kept.
                if (value != null && value.Length > 80)
                {
                    throw new ArgumentOutOfRangeException("Description", "Description value, cannot contain more than 80 characters");
                }
                _description = value;
            }
        }

        /// <summary>
        /// Scriptname property.
        /// </summary>
        public virtual string Scriptname
        {
            get { return _scriptname; }
            set
            {
                // Null is accepted. Longer than 128 characters throws.
                if (value != null && value.Length > 128)
                {
                    throw new ArgumentOutOfRangeException("Scriptname", "Scriptname value, cannot contain more than 128 characters");
                }
                _scriptname = value;
            }
        }

        /// <summary>
        /// Porttype property.
        /// </summary>
        public virtual decimal? Porttype
        {
            get { return _porttype; }
            set { _porttype = value; }
        }

        /// <summary>
        /// Redialcount property.
        /// </summary>
        public virtual decimal? Redialcount
        {
            get { return _redialcount; }
            set { _redialcount = value; }
        }

        /// <summary>
        /// Failurecount property.
        /// </summary>
        public virtual decimal? Failurecount
        {
            get { return _failurecount; }
            set { _failurecount = value; }
        }

        /// <summary>
        /// Usagecount property.
        /// </summary>
        public virtual decimal? Usagecount
        {
            get { return _usagecount; }
            set { _usagecount = value; }
        }

        /// <summary>
        /// Active property.
        /// </summary>
        public virtual string Active
        {
            get { return _active; }
            set
            {
                // At most one character, e.g. a single-letter flag. Null is accepted.
                if (value != null && value.Length > 1)
                {
                    throw new ArgumentOutOfRangeException("Active", "Active value, cannot contain more than 1 characters");
                }
                _active = value;
            }
        }

        /// <summary>
        /// DatatypeIdReceive property.
        /// </summary>
        public virtual decimal? DatatypeidReceive
        {
            get { return _datatypeidreceive; }
            set { _datatypeidreceive = value; }
        }

        /// <summary>
        /// SubtypeIdReceive property.
        /// </summary>
        public virtual decimal? SubtypeidReceive
        {
            get { return _subtypeidreceive; }
            set { _subtypeidreceive = value; }
        }

        /// <summary>
        /// Clientid property.
        /// </summary>
        public virtual decimal? Clientid
        {
            get { return _clientid; }
            set { _clientid = value; }
        }

        /// <summary>
        /// Circuit property.
        /// </summary>
        public virtual string Circuit
        {
            get { return _circuit; }
            set
            {
                // Null is accepted. Longer than 3 characters throws.
                if (value != null && value.Length > 3)
                {
                    throw new ArgumentOutOfRangeException("Circuit", "Circuit value, cannot contain more than 3 characters");
                }
                _circuit = value;
            }
        }

        /// <summary>
        /// Path property.
        /// </summary>
        public virtual string Path
        {
            get { return _path; }
            set
            {
                // Null is accepted. Longer than 256 characters throws.
                if (value != null && value.Length > 256)
                {
                    throw new ArgumentOutOfRangeException("Path", "Path value, cannot contain more than 256 characters");
                }
                _path = value;
            }
        }

        /// <summary>
        /// Correlation property.
        /// </summary>
        public virtual string Correlation
        {
            get { return _correlation; }
            set
            {
                // Null is accepted. Longer than 50 characters throws.
                if (value != null && value.Length > 50)
                {
                    throw new ArgumentOutOfRangeException("Correlation", "Correlation value, cannot contain more than 50 characters");
                }
                _correlation = value;
            }
        }

        /// <summary>
        /// Determines if the specified object is "equal to" this instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Are we comparing the same object?
            if (this == obj) return true; 
            // A non-UpoScript argument fails the cast and returns false. A null argument casts to
            // null and also returns false.
            UpoScript temp = null;
            try
            {
                temp = (UpoScript)obj;
            }
            catch
            {
                return false;
            }
            if (temp != null)
            {
                // Two scripts with the same Scriptid are equal even when every other field
                // differs.
                return _scriptid == temp.Scriptid;
            }
            return false;
        }

        /// <summary>
        /// Depends only on _scriptid, which keeps it consistent with Equals. Changing Scriptid
        /// while the object sits in a hash-based collection makes it unfindable there.
        /// </summary>
        public override int GetHashCode()
        {
            int result = 57;
            // Works out to 1539 times the id's hash, wrapping on overflow in the default unchecked
            // context.
            result = 27 * result * this._scriptid.GetHashCode();
            return result;
        }

        /// <summary>
        /// Shallow copy. Every field is a value type or an immutable string, so changes to the copy
        /// do not affect the original.
        /// </summary>
        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// String constants for the property names, e.g. for building queries or bindings by name.
        /// </summary>
        public static class PropertyNames
        {
            public const string UpoScript = "UpoScript";
            public const string Scriptid = "Scriptid";
            public const string Entityid = "Entityid";
            public const string Datatypeid = "Datatypeid";
            public const string Subtypeid = "Subtypeid";
            public const string Description = "Description";
            public const string Scriptname = "Scriptname";
            public const string Porttype = "Porttype";
            public const string Redialcount = "Redialcount";
            public const string Failurecount = "Failurecount";
            public const string Usagecount = "Usagecount";
            public const string Active = "Active";
            public const string DatatypeidReceive = "DatatypeidReceive";
            public const string SubtypeidReceive = "SubtypeidReceive";
            public const string Clientid = "Clientid";
            public const string Circuit = "Circuit";
            public const string Path = "Path";
            public const string Correlation = "Correlation";
        }

        /// <summary>
        /// Same strings as PropertyNames. Keep the two lists in step when a property is renamed or
        /// added.
        /// </summary>
        public static class MappingNames
        {
            public const string UpoScript = "UpoScript";
            public const string Scriptid = "Scriptid";
            public const string Entityid = "Entityid";
            public const string Datatypeid = "Datatypeid";
            public const string Subtypeid = "Subtypeid";
            public const string Description = "Description";
            public const string Scriptname = "Scriptname";
            public const string Porttype = "Porttype";
            public const string Redialcount = "Redialcount";
            public const string Failurecount = "Failurecount";
            public const string Usagecount = "Usagecount";
            public const string Active = "Active";
            public const string DatatypeidReceive = "DatatypeidReceive";
            public const string SubtypeidReceive = "SubtypeidReceive";
            public const string Clientid = "Clientid";
            public const string Circuit = "Circuit";
            public const string Path = "Path";
            public const string Correlation = "Correlation";
        }

    }

}
