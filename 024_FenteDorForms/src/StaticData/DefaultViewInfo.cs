namespace FenteDor.Forms.StaticData
{
    /// <summary>
    /// Represents default view settings to be used for an entry in
    /// the static data package, module, form or entry def.
    /// </summary>
    public class DefaultViewInfo
    {
        internal DefaultViewInfo()
        {
        }

        /// <summary>
        /// Gets or sets view key.
        /// </summary>
        public string ViewKey
        {
            get { return _viewKey; }
            set { _viewKey = value; }
        }

        /// <summary>
        /// Empty string, not null, is the default view key.
        /// </summary>
        string _viewKey = string.Empty;

    }
}
