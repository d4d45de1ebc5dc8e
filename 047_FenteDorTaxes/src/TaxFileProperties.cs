using System;
using FenteDor.Taxes.Internal;

namespace FenteDor.Taxes
{
    /// <summary>
    /// A class providing access to various properties of a given DataProvider filename.
    /// </summary>
    [Serializable]
    public class TaxFileProperties
    {
        const int _agencyPosition = 12; // position of IRS Agency number in EFW2_XML_RST EFW2_XML_RTS and EF1040S_RSP files.
        const int _agencyLength = 2; // length of the IRS Agency number.

        FileType _fileType;
        Package _package;
        string _filename = string.Empty;
        string _agency = string.Empty;

        /// <summary>
        /// Everything is resolved here, so a parsed instance never changes. A null filename throws
        /// from Regex.IsMatch.
        /// </summary>
        TaxFileProperties(string filename)
        {
            _filename = filename;
            _fileType = TaxFilePropertiesResolver.GetFileType(filename);
            _package = TaxFilePropertiesResolver.GetPackage(filename);
            // Must follow the _fileType assignment, because ExtractAgency reads IsEfile.
            _agency = ExtractAgency(filename);
        }

        /// <summary>
        /// Non-efiles and names of 14 characters or fewer give an empty string. Otherwise the
        /// characters at indexes 12 and 13 are returned, so a 15-character name always has room.
        /// </summary>
        string ExtractAgency(string filename)
        {
            if (IsEfile && filename.Length > 14) // filename is too short to have atocharge number.
            {
                return filename.Substring(_agencyPosition, _agencyLength);
            }

            return string.Empty;
        }

        /// <summary>
        /// Parses the given string and returns a new instance of the <see cref="TaxFileProperties"/> type.
        /// </summary>
        /// <param name="filename">A filename.</param>
        /// <returns>A <see cref="TaxFileProperties"/> instance.</returns>
        public static TaxFileProperties Parse(string filename)
        {
            return new TaxFileProperties(filename);
        }

        /// <summary>
        /// Gets an instance of the <see cref="Package"/> class for the current tax file.
        /// </summary>
        public Package Package
        {
            get { return _package; }
        }
        
        /// <summary>
        /// Gets the IRS Agency number for the given filename.  
        /// </summary>
        public string Agency
        {
            get { return _agency; }
        }

        /// <summary>
        /// Gets an instance of the fileName.
        /// </summary>
        public string Filename
        {
            get { return _filename; }
        }

        /// <summary>
        /// Gets an instance of the <see cref="FileType"/> class for the current tax file.
        /// </summary>
        public FileType FileType
        {
            get { return _fileType; }
        }

        /// <summary>
        /// Gets indication as to whether the file is indeed an EFILE.
        /// </summary>
        public bool IsEfile
        {
            get { return FileType == FileType.Efile; }
        }
    }
}
