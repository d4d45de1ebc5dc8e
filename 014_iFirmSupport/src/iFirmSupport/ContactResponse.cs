namespace iFirmSupport
{
    /// <summary>
    /// Holds a single Contact together with the inherited Origin.
    /// </summary>
    internal class ContactResponse : BaseResponse
    {
        /// <summary>
        /// <see cref="IContact"/>
        /// </summary>
        public Contact Contact { get; set; }
    }
}
