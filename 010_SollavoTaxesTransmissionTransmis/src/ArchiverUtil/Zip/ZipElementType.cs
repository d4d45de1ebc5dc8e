namespace Sollavo.Taxes.Transmission.TransmissionPackage.ArchiverUtil.Zip
{
    /// <summary>
    /// Defines an enumeration for Zip element types and their signatures.
    /// </summary>
    public enum ZipElementType
    {
        /// <summary>
        /// Each value holds the two signature bytes that follow the PK marker of the matching zip
        /// record; None matches no record.
        /// </summary>
        None = 0x0000,
        LocalFileHeader = 0x0403,
        FileHeader = 0x0201,
        ExtraDataRecord = 0x0806,
        DigitalSignature = 0x0505,
        Zip64EndOfCentralDirectory = 0x0606,
        Zip64EndOfCentralDirectoryLocator = 0x0706,
        EndOfCentralDirectory = 0x0605
    }
}
