using System;

namespace FenteDor.Taxes
{
    /// <summary>
    /// Specifies the file type. Attributes will effect how files are archive, filed and accessed.
    /// </summary>
    [Serializable]
    public enum FileType
    {
        /// <summary>
        /// No file type defined.
        /// </summary>
        None,

        /// <summary>
        /// File contains an EFile(return).
        /// </summary>
        Efile,

        /// <summary>
        /// File contains a "Pending" EFile(return).
        /// </summary>
        PendingEfile,

        /// <summary>
        /// File contains an "Interim" EFile(return).
        /// </summary>
        InterimEfile,

        /// <summary>
        /// File contains an tax return(unfiled).
        /// </summary>
        Return,

        /// <summary>
        /// File contains an archive's user history list.
        /// </summary>
        UserHistoryList,

        /// <summary>
        /// File contains an IRAL object. 
        /// This object displays error messages if any were encountered during transmittal of the EFiles.
        /// </summary>
        Iral,

        /// <summary>
        /// File contains an Extension EFile(return).
        /// </summary>
        ExtensionEfile,

        /// <summary>
        /// File contains and import definition file.
        /// </summary>
        Import,

        /// <summary>
        /// File contains an actual import audit trail.
        /// </summary>
        ImportAuditTrail,

        /// <summary>
        /// File contains the definition for creating an export.
        /// </summary>
        ExportDefinition,

        /// <summary>
        /// File contains the definition of payments
        /// </summary>
        FeePayment
    }
}
