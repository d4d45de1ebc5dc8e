namespace Sollavo.Aldeno.Comm
{
    /// <summary>
    /// Registration Class
    /// </summary>
    public class Registration
    {
        /// <summary>
        /// Gets or sets Product.
        /// </summary>
        public string Product { get; set; }

        /// <summary>
        /// Gets or sets the registration type
        /// </summary>
        public RegisteredType RegisteredType { get; set; }
    }
}
