namespace Sollavo.Utilities.Archiver.Zip
{
    public enum ZipElementType
        : int
    {
        /// <summary>
        /// Archive element of an unknown, unsupported, or unspecified type.
        /// </summary>
        None = 0,
        /// <summary>
        /// Read record codes are compared with these values, so changing one stops that record from
        /// being recognized.
        /// </summary>
        LocalFileHeader = 0x0403,
        FileHeader = 0x0201,
        ExtraDataRecord = 0x0806,
        DigitalSignature = 0x0505,
        Zip64EndOfCentralDirectory = 0x0606,
        Zip64EndOfCentralDirectoryLocator = 0x0706,
        EndOfCentralDirectory = 0x0605
    }
}
