namespace Sollavo.Runtime.Structure.Forms.Client
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Whether a form is available on media, web or needs to be checked for availability on the web
    /// </summary>
    [DataContract]
    public enum FormAvailability
    {
        /// <summary>
        /// indicates that the master is already on the same format as the application's format version ID,
        /// so we don't even have to check the web or the CD.
        /// </summary>
        [EnumMember]
        Installed,

        /// <summary>
        /// Master can be found on the CD media.
        /// </summary>
        [EnumMember]
        OnCD,

        /// <summary>
        /// Master is available to download from the web.
        /// </summary>
        [EnumMember]
        OnWeb,

        [EnumMember]
        CheckWeb,
    }
}
