using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.Comm.Transmission
{
    /// <summary>
    /// Base type contains all of the public const properties that all types have
    /// </summary>
    [Guid("5C63312B-237E-42df-BC58-7CB5BE09B91A")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class BaseType
    {
        #region Protected Fields
        
        /// <summary>
        /// Identity
        /// </summary>
        protected int _id;

        /// <summary>
        /// English name
        /// </summary>
        protected string _name;

        /// <summary>
        /// Long description
        /// </summary>
        protected string _description;

        /// <summary>
        /// ALDENO external name of the type
        /// </summary>
        protected string _aldenoName;
        
        #endregion //Protected fields

        #region Public Properties
        
        /// <summary>
        /// Local identity
        /// </summary>
        public int Id
        {
            // Local id used by the derived lookup tables. It is not the external ALDENO identifier,
            // which derived types define for themselves when needed.
            get { return _id; }
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Long description
        /// </summary>
        public string Description
        {
            get { return _description; }
        }

        /// <summary>
        /// Name according to ALDENO
        /// </summary>
        public string AldenoName
        {
            // Derived types look values up by this name when converting from the transmission
            // format.
            get { return _aldenoName; }
        }
        #endregion
        #region Constructors
        
        /// <summary>
        /// Base type constructor.  
        /// </summary>
        /// <param name="id">Local ID.  Note that we intentionally do not have an 
        /// aldenoId in the base type since not all derived types 
        /// send the external ID.  If an external ID is required, you should have the 
        /// derived type define this.</param>
        /// <param name="name">Name</param>
        /// <param name="description">Description</param>
        /// <param name="aldenoName">The ALDENO name for this type</param>
        protected BaseType(int id, string name, string description, string aldenoName)
        {
            // Fields are protected so derived lookup types can set them. The public properties are
            // getters only, so values are fixed once the singletons are built.
            _id = id;
            _name = name;
            _description = description;
            _aldenoName = aldenoName;
        }
        #endregion
    }
}
