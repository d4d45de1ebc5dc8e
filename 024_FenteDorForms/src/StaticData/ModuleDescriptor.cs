using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace FenteDor.Forms.StaticData
{
    /// <summary>
    /// Represents a module
    /// </summary>
    [Serializable]
    [DebuggerDisplay ( "ModuleDescriptor( Name:{Name} Classification:{Classification} Available:{Available} )" )]
    public class ModuleDescriptor : Core.Descriptor<ModuleStaticData>
    {
        private String _name;
        private Boolean _available;
        private String _classification;
        private String _longName;

        /// <summary>
        /// Returns a <see cref="ModuleDescriptor" /> object.
        /// </summary>
        public ModuleDescriptor()
        {
        }

        /// <summary>
        /// Creates a <see cref="ModuleDescriptor" /> object.
        /// </summary>
        /// <param name="name">Name of the module.</param>
        /// <param name="available">Is module available or not?</param>
        /// <param name="classification"></param>        
        public ModuleDescriptor( string name, bool available, string classification, string longName)
        {
            _name = name;
            _available = available;
            _classification = classification;
            _longName = longName;
        }

        public String Name
        {
            get { return _name; }
        }

        public Boolean Available
        {
            get { return _available; }
        }

        public String Classification
        {
            get { return _classification; }
        }

        public String LongName
        {
            get { return _longName; }
        }

        public bool IsBaseModule
        {
            // A module is a base module only if its classification is "Base", in any case.
            get { return string.Compare( Classification, "Base", StringComparison.OrdinalIgnoreCase ) == 0; }
        }

        public override void PopulateFrom(ModuleStaticData item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            _name = item.Name;
            // Only the name and availability are set; classification and long name keep whatever
            // they held, and a new descriptor holds null there.
            _available = true;
        }

        /// <summary>
        /// Hyphens are removed from both names: package "A-B" and module "c-d" give
        /// "FenteDor.AB.cd.dll". Null names throw.
        /// </summary>
        public static string GetFullName(string packageName, string moduleName)
        {
            // FenteDor.<packageName>.<moduleName>.dll
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append( "FenteDor." );
            sb.Append( packageName.Replace( "-", "" ) );
            sb.Append( "." );
            sb.Append( moduleName.Replace( "-", "" ) );
            sb.Append( ".dll" );

            return sb.ToString();
        }
    }
}
