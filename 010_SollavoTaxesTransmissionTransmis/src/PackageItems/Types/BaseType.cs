using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.Types
{
    /// <summary>
    /// Common base for the lookup types: an id, a display name, a description, and the name used on
    /// the ALDENO side.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
    [Guid("5C63312B-237E-42df-BC58-7CB5BE09B91A")]
    public class BaseType
    {
         protected int _id;
   
        protected string _name;
        protected string _description;
       
		protected string _aldenoName;

        public int Id
        {
            get { return _id; }
        }
            
        public string Name
        {
            get { return _name; }
        }

        public string Description
        {
            get { return _description; }
        }

        public string AldenoName
        {
            get { return _aldenoName; }
        }

        /// <summary>
        /// Protected, so only derived lookup types can build instances; the fields are never
        /// changed after construction.
        /// </summary>
        protected BaseType(int id, string name, string description, string aldenoName)
        {
            _id = id;
            _name = name;
            _description = description;
            _aldenoName = aldenoName;
        }
    }
}
