using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IxleVik
{
    /// <summary>
    /// A class defining how to register to a product's Instance Registry file (with an .appinfo extension) 
    /// in the ProductManager's Configuration Directory using a name-value pair structure.
    /// </summary>
    [Guid("C0687A1C-9CCD-11DE-A711-391456D89593")]
    [Serializable()]
    [ComVisible(true)]
    public class Product : IProduct
    {
        #region Local Variables
        internal const string ApplicationName = "AppName";
        internal const string InstallRoot     = "InstallRoot";
        internal const string MenuName        = "MenuName";
        internal const string CmdLine         = "CmdLine";

        /// <summary>
        /// Keys are always stored in lower case by SetAttribute. AppName is kept outside this
        /// dictionary, because GetAttribute answers that key from the property.
        /// </summary>
        Dictionary<string, string> moAttributes;
        string msFilePath;
        bool   mbAllUsers;
        internal string _AppName;

        #region DLLImports
        /// <summary>
        /// Declaration that imports the Microsoft API to convert 8.3 pathnames to long form by 
        /// referring to an external dynamic-link library.
        /// </summary>
        /// <param name="path">The 8.3 path.</param>
        /// <param name="longPath">A reference to the buffer in which to store the long form of the path.</param>
        /// <param name="longPathLength">A DWORD that specifies the length, in TCHARs, of the long path buffer.</param>
        /// <returns>
        /// If the function succeeds, the return value is the length, in TCHARs, of the string copied to the 
        /// buffer, not including the terminating null character. 
        /// If the buffer is too small to hold the path, the return value is the size, 
        /// in TCHARs, of the buffer that is required to hold the path. If the function fails, the return value is zero. 
        ///	To get extended error information, call GetLastError.
        /// </returns>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetLongPathName", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int GetLongPathName(
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)]string path,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)]StringBuilder longPath,
            int longPathLength);
        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// Returns the internal variable AppName.
        /// </summary>
        internal string AppName
        {
            get
            {
                return _AppName;
            }
            set
            {
                _AppName = value;
            }
        }

        /// <summary>
        /// Gets/sets internal variable OverWriteFile.
        /// </summary>
        internal bool OverWriteFile
        {
            get
            {
                return _OverWriteFile;
            }
            set
            {
                _OverWriteFile = value;
            }
        }
        /// <summary>
        /// Starts false, so a newly built product gets a numbered file name on its first write.
        /// </summary>
        bool _OverWriteFile = false;

        /// <summary>
        /// Gets/sets the path of the registration file; setting it also determines
        /// which configuration directory the product belongs to.
        /// </summary>
        public string FilePath
        {
            get
            {
                return msFilePath;
            }
            set
            {
                msFilePath = value;
                CheckIfAllUsers();
            }
        }
        #endregion

        #region Constructors (1) Equals Operators (2)
        /// <summary>
        /// Initializes a new instance of the Product class with the bAllUsers property (see below) set.
        /// </summary>
        /// <param name="bAllUsers">Identifies which configuration directory will be written to.</param>
        public Product(bool bAllUsers)
        {
            mbAllUsers   = bAllUsers;
            moAttributes = new Dictionary<string, string>();
        }

        /// <summary>
        /// Compares two Product objects to determine whether they are the same product, regardless of whether or 
        /// not they are actually the same object.
        /// </summary>
        /// <param name="a">The first Product object to compare.</param>
        /// <param name="b">The second Product object to compare.</param>
        /// <returns>
        /// Returns true if both objects are null; false if only one object is null;
        /// otherwise true if both the attribute "Name" and the attribute "InstallPath" match for both objects.
        /// </returns>
        public static bool operator ==(Product a, Product b)
        {
            bool retVal;

            // Casting to object avoids calling this operator recursively.
            if ((object)b == null)
                retVal = ((object)a == null);
            else if ((object)a == null)
                retVal = false;
            else
            {
                // Both sides use the same lookup, so two products that both lack Name and
                // InstallPath compare equal (String.Compare treats two nulls as equal). The match
                // is case-sensitive.
                retVal  = (String.Compare(a.GetAttribute("Name"), b.GetAttribute("Name")) == 0);
                retVal &= (String.Compare(a.GetAttribute("InstallPath"), b.GetAttribute("InstallPath")) == 0);
            }

            return retVal;
        }

        /// <summary>
        /// Compares this Product object to another Product object (specified as argument b) to see if they are  
        /// the same product, regardless of whether or not they are actually the same object.
        /// </summary>
        /// <param name="b">The Product object to be compared to this Product.</param>
        /// <returns>
        /// Returns false if the other object is null; otherwise true if both the attribute "Name" and
        /// the attribute "InstallPath" match for both objects.
        /// </returns>
        public override bool Equals(object b)
        {
            return (this == (Product)b);
        }

        /// <summary>
        /// Compares two Product objects to determine whether they are different or not.
        /// </summary>
        /// <param name="a">The first Product object to compare.</param>
        /// <param name="b">The second Product object to compare.</param>
        /// <returns>
        /// Returns true if both objects don't have the same attribute "Name" and
        /// the same attribute "InstallPath".
        /// Returns false if the two objects are identical.
        /// </returns>
        public static bool operator !=(Product a, Product b)
        {
            return !(a == b);
        }
        #endregion

        #region Methods (2 internal, 6 public)
        #region Internal Methods
        /// <summary>
        /// Uses an XmlTextReader to read the .appinfo file specified by the path variable.
        /// </summary>
        /// <param name="filepath">Path of the file to be read from.</param>
        /// <returns>Currently returns true from all paths because otherwise exceptions are thrown.</returns>
        internal bool ReadProduct(string filepath)
        {
            XmlTextReader xReader;
            string sAttribute = "";
            string sValue;

            // An empty argument keeps the current path, so a product whose FilePath was set can be
            // re-read.
            if (filepath != "")
            {
                msFilePath = filepath;
                CheckIfAllUsers();
            }

            // A missing file leaves the product untouched and still returns true.
            if (File.Exists(msFilePath))
            {
                try
                {
                    // Check for empty file...
                    if (File.ReadAllText(msFilePath).Length == 0)
                    {
                        // An empty file is removed, and OverWriteFile is left unchanged, so a
                        // later write picks a fresh numbered name.
                        File.Delete(msFilePath);
                    }
                    else
                    {
                        xReader = new XmlTextReader(msFilePath);

                        while (xReader.Read())
                        {
                            if (xReader.NodeType == XmlNodeType.Element)
                            {
                                sValue = "";

                                if (xReader.Name == "Attr")
                                {
                                    if (xReader.MoveToAttribute("name"))
                                        sAttribute = xReader.Value;

                                    xReader.MoveToElement();
                                    if (!xReader.IsEmptyElement)
                                        xReader.Read();

                                    // An element with no text, such as <Attr name="x"/>, keeps the
                                    // value "".
                                    if (xReader.NodeType == XmlNodeType.Text)
                                    {
                                        sValue = xReader.Value;
                                        // Skips past the text so the outer loop resumes at the
                                        // next node.
                                        xReader.Read(); // Move off the text
                                    }

                                    // Specialized treatment for the attribute "AppName"...

                                    if (String.Compare(sAttribute, ApplicationName) == 0)
                                        AppName = sValue;
                                    else
                                        SetAttribute(sAttribute, sValue);
                                }
                            }
                        }
                        xReader.Close();
                        // Marks the product as owning this file, so WriteProduct rewrites it in
                        // place instead of choosing a new name.
                        OverWriteFile = true;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Unable to read registration file " + msFilePath + ": " + ex.Message, ex);
                }
            }

            return true;
        }

        /// <summary>
        /// Writes product attributes to a registration file for ProductManager to find.
        /// </summary>
        internal void WriteProduct()
        {
            XmlWriter xWriter;
            string sAppName     = "";
            string sAttribute;
            
            // Validation runs before any folder or file is touched, so an invalid product leaves
            // the disk unchanged.
            ValidateProductForWriting();

            // The folder is created before SetFileName runs, because SetFileName only picks a
            // numbered name when the configuration directory already exists.
            EnsureDirectoryExists(new DirectoryInfo(msFilePath).Parent);
            // Only a product loaded from an existing file rewrites that file. Otherwise a new
            // numbered name is chosen so existing registrations are not overwritten.
            if (!OverWriteFile)
                SetFileName();

            try
            {
                if (!moAttributes.TryGetValue(InstallRoot.ToLower(), out sAttribute))
                {
                    throw new Exception("Installation Path has not been given to the product registration object.");
                }

                // XmlTextWriter creates or truncates the file. A UTF8Encoding built with no
                // arguments writes no byte-order mark.
                xWriter = new XmlTextWriter(msFilePath, new UTF8Encoding());

                xWriter.WriteStartDocument();
                xWriter.WriteComment("Registration for the Solritia Dalnovik Applicaton: " + sAppName);

                xWriter.WriteStartElement("ApplicationInstance");

                // AppName is written first as its own Attr because it is not held in the
                // dictionary. Appending "" turns a null value into empty text.
                xWriter.WriteStartElement("Attr");
                xWriter.WriteAttributeString("name", ApplicationName);
                xWriter.WriteValue(AppName + "");
                xWriter.WriteEndElement();

                // Names are written in lower case and in dictionary enumeration order. ReadProduct
                // lower-cases them again on load.
                foreach (string sKey in moAttributes.Keys)
                {
                    xWriter.WriteStartElement("Attr");
                    xWriter.WriteAttributeString("name", sKey);
                    xWriter.WriteValue(moAttributes[sKey] + "");
                    xWriter.WriteEndElement();
                }
                xWriter.WriteEndElement();

                xWriter.WriteEndDocument();
                xWriter.Flush();
                xWriter.Close();
            }
            catch (Exception ex)
            {
                throw new Exception("Unable to write registration file " + msFilePath + ": " + ex.Message, ex);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Checks the Dictionary for a particular key and returns a value based on whether it is found.
        /// </summary>
        /// <param name="sAttribute">The key that is to be looked for.</param>
        /// <returns>
        /// Returns true if an attribute is found with the key that matches the string sAttribute; 
        /// false if it is not found.
        /// </returns>
        public bool HasAttribute(string sAttribute)
        {
            string sVal = "";

            return (moAttributes.TryGetValue(sAttribute.ToLower(), out sVal));
        }
        
        /// <summary>
        /// Checks certain attributes in the Dictionary to ensure that the product
        /// in question has an non-empty 'MenuName' and 'CmdLine' attribute.
        /// </summary>
        void ValidateMenuItem()
        {
            string sValue;
            bool bValid = false;

            // A product with no MenuName key passes this check.
            if (moAttributes.ContainsKey(MenuName.ToLower()))
            {
                if (moAttributes.TryGetValue(MenuName.ToLower(), out sValue))
                {
                    bValid = (sValue != null);

                    if (bValid)
                    {
                        if (sValue.Length > 0)
                        {
                            if (moAttributes.TryGetValue(CmdLine.ToLower(), out sValue))
                            {
                                bValid = (sValue != null);

                                if (bValid)
                                {
                                    bValid = (sValue.Length > 0);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // If it doesn't have AppMenuItem or barebones, then... it's not a menu item.
                bValid = true;
            }

            // The exception is raised only when bValid ends false: the MenuName value is null, or
            // MenuName is non-empty and CmdLine is present with a null or empty value.
            if (!bValid)
            {
                throw new Exception("All required Attributes for the MenuItem are not defined.");
            }
        }

        /// <summary>
        /// Takes in the string sAttribute and converts it to lower case and then attempts
        /// to find the key-value pair in the original dictionary moAttributes.
        /// </summary>
        /// <param name="sAttribute">The key for the key-value pair in question.</param>
        /// <returns>
        /// If it finds the requested attribute, it returns the value of the attribute
        /// and then returns "" otherwise.
        /// </returns>
        public string GetAttribute(string sAttribute)
        {
            string sVal = "";

            // The match ignores case, so "AppName" and "APPNAME" both return the AppName property.
            if (String.Compare(ApplicationName.ToLower(), sAttribute, true) == 0)
                sVal = AppName;
            else
                moAttributes.TryGetValue(sAttribute.ToLower(), out sVal);

            return sVal;
        }

        /// <summary>
        /// Takes in a string pair that serves as a key-value pair to add to the Product's
        /// dictionary of attributes, moAttributes.
        /// </summary>
        /// <param name="sAttribute">The key for the key-value pair in question.</param>
        /// <param name="val">The value assigned to sAttribute.  Note a few special cases for val.</param>
        /// <exception cref="System.Exception">Thrown when val is an empty string.</exception>
        public void SetAttribute(string sAttribute, string val)
        {
            StringBuilder sbBuffer;

            if (String.Compare(sAttribute, InstallRoot, true) == 0)
            {
                if (val == "")
                    throw new Exception("The 'InstallRoot' attribute value must be given a value.");

                sbBuffer = new StringBuilder(255);
                // When the call fails, the given path is kept. A longer result gets a buffer of
                // the size the call reports.
                int iLen = GetLongPathName(val, sbBuffer, sbBuffer.Capacity);
                if (iLen >= sbBuffer.Capacity)
                {
                    sbBuffer = new StringBuilder(iLen);
                    iLen = GetLongPathName(val, sbBuffer, sbBuffer.Capacity);
                }
                
                if (iLen > 0 && iLen < sbBuffer.Capacity)
                    val = sbBuffer.ToString();
            }

            // Keys that differ only in case share one entry, and a repeated key replaces the
            // earlier value.
            sAttribute = sAttribute.ToLower();  // Make it lower-case for ease of entry

            if (moAttributes.ContainsKey(sAttribute))
                moAttributes.Remove(sAttribute);

            moAttributes.Add(sAttribute, val);
        }

        /// <summary>
        /// Returns the count of total attributes inside the Product's dictionary. 
        /// </summary>
        public int Count()
        {
            return moAttributes.Count;
        }

        /// <summary>
        /// Returns the key at the requested index of the dictionary.
        /// </summary>
        /// <param name="iIndex">The index to search the dictionary for.</param>
        public string AttributeName(int iIndex)
        {
            // The walk follows dictionary enumeration order, the same order AttributeValue uses
            // while the dictionary is unchanged. A negative index or one at or beyond Count
            // returns "".
            int iKey = 0;

            foreach (string sKey in moAttributes.Keys)
            {
                if (iKey == iIndex)
                    return sKey;

                iKey++;
            }

            return "";
        }

        /// <summary>
        /// Returns the value of the key-value pair at the given index of the dictionary.
        /// </summary>
        /// <param name="iIndex">The index to search the dictionary for.</param>
        public string AttributeValue(int iIndex)
        {
            // The same walk as AttributeName, so the same index pairs a name with its value.
            int iKey = 0;

            foreach (string sKey in moAttributes.Keys)
            {
                if (iKey == iIndex)
                    return moAttributes[sKey];

                iKey++;
            }

            return "";
        }
        #endregion
        #endregion

        #region Local Methods
        /// <summary>
        /// Checks to see if the configuration directory matches the one on the file system.
        /// </summary>
        private void CheckIfAllUsers()
        {
            // True only when the path begins with the directory returned for true. The comparison
            // is case-sensitive and the value must not be null.
            mbAllUsers = msFilePath.StartsWith(ProductManager.ConfigurationDirectory(true));
        }

        /// <summary>
        /// Fills in directories recursively from the given dirInfo if any are missing.
        /// </summary>
        /// <param name="dirInfo">A DirectoryInfo object defined by a path.</param>
        void EnsureDirectoryExists(DirectoryInfo dirInfo)
        {
            if (dirInfo.Parent != null)
                EnsureDirectoryExists(dirInfo.Parent);

            if (!dirInfo.Exists)
                dirInfo.Create();
        }

        /// <summary>
        /// Checks the dictionary to make sure InstallRoot is defined.
        /// </summary>
        void ValidateInstallRoot()
        {
            bool bValid = false;

            if (moAttributes.ContainsKey(InstallRoot.ToLower()))
            {
                // True here means InstallRoot is present and not empty.
                bValid = (moAttributes[InstallRoot.ToLower()] != "");
            }

            if (!bValid)
            {
                throw new Exception("Unable to write a product that does not have an 'InstallRoot' attribute defined.");
            }
        }

        /// <summary>
        /// Calls ValidateInstallRoot and ValidateMenuItem, which do the actual work.
        /// </summary>
        void ValidateProductForWriting()
        {
            // InstallRoot is checked first, so its error is reported before any menu-item error.
            ValidateInstallRoot();
            ValidateMenuItem();
        }

        /// <summary>
        /// Sets the file name for the product.
        /// </summary>
        void SetFileName()
        {
            string[] asFiles;
            string sFileName;
            string sConfDir = ProductManager.ConfigurationDirectory(mbAllUsers);
            int iExtension = 1, iExtensionVal;

            if (msFilePath != "")
            {
                sFileName = Path.GetFileName(msFilePath);
                if (Directory.Exists(sConfDir))
                {
                    asFiles = Directory.GetFiles(sConfDir, sFileName + "_*.appinfo");

                    try
                    {
                        foreach (string sFile in asFiles)
                        {
                            // Sets iExtensionVal equal to the number that is at the end of the file 
                            // without the extension and without _08.appinfo
                            // Example: If a file is called MELRILIX_LorviLin_102._09.appinfo
                            // Parses out MELRILIX_LorviLin_102._09. to MELRILIX_LorviLin_102._09, to _09, and to 9.
                            if (!int.TryParse(Path.GetFileNameWithoutExtension(sFile).Substring(sFileName.Length + 1), out iExtensionVal))
                                continue;
                            
                            // Keeps one more than the highest number found. With no matches the
                            // result is 1, which gives "_01". Existing _03 and _07 give 8.
                            if (iExtensionVal >= iExtension)
                                iExtension = iExtensionVal + 1;
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Unable to determine new file name for registration object.", ex);
                    }

                    // The path is built by plain concatenation, so the configuration directory
                    // string must end with a separator. {0:00} pads to two digits: 8 becomes "08",
                    // while 100 stays "100".
                    msFilePath = sConfDir + sFileName + "_" + string.Format("{0:00}", iExtension) + ".appinfo";
                }
            }
        }

        /// <summary>
        /// Updates this product with the attributes of another product.
        /// </summary>
        /// <param name="pProduct">The product whose attributes are copied into this product.</param>
        internal int Update(Product pProduct)
        {
            // Keys arrive in lower case, and InstallRoot is resolved again by SetAttribute.
            // AppName is not copied because it is not in the dictionary.
            foreach (string sKey in pProduct.moAttributes.Keys)
            {
                SetAttribute(sKey, pProduct.GetAttribute(sKey));
            }
            
            return 0;
        }
        #endregion
    }
}
