namespace Sollavo.Runtime.Structure.Forms.Client.Serialization
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Helper object to allow us to serialize an array id and array number separately;
    /// this is because the array numbers  would have been calculated differently if we had changed
    /// the format versions of the form being serialized between saving it and load it
    /// </summary>
    [DataContract]
    internal struct ArrayIdNum
    {
        /// <summary>
        /// Only the id is serialized; array numbers would be computed differently if the format
        /// version changed between save and load.
        /// </summary>
        [DataMember(Order = 1)]
        public uint Id;
    }
}
