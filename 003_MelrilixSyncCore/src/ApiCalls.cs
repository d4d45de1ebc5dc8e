namespace Melrilix.SyncCore
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using Melrilix.Sync.ContactContracts;

    using log4net;

    using Newtonsoft.Json.Linq;

    /// <summary>
    /// API Calls for sync
    /// </summary>
    public class ApiCalls : IApiProvider
    {
        /// <summary>
        /// Settings for syncing
        /// </summary>
        private ISettings settings;

        /// <summary>
        /// Authenticated Web Datasource
        /// </summary>
        private IRemoteDatasource dataSource;

        /// <summary>
        /// API Path for retrieving remote contact information
        /// </summary>
        private string contactsApiPath;

        /// <summary>
        /// API Query String for retrieving remote contact information
        /// </summary>
        private string contactsApiQuery;

        /// <summary>
        /// Gets or sets the API Path for retrieving remote contact information
        /// </summary>
        public string ContactsApiPath { get => this.contactsApiPath; set => this.contactsApiPath = value; }

        /// <summary>
        /// Gets or sets the API Query String for retrieving remote contact information
        /// </summary>
        public string ContactsApiQuery { get => this.contactsApiQuery; set => this.contactsApiQuery = value; }

        /// <summary>
        /// Gets the log for the application
        /// </summary>
        protected static readonly ILog Log = LogManager.GetLogger(typeof(ApiCalls));

        /// <summary>
        /// Instantiates a new instance of the <see cref="ApiCalls"/> class
        /// </summary>
        /// <param name="settings">Localization Settings for Sync</param>
        /// <param name="dataSource">Web Datasource for readng and writing to the Web</param>
        public ApiCalls(ISettings settings, IRemoteDatasource dataSource)
        {
            this.settings = settings;
            this.dataSource = dataSource;
        }

        /// <summary>
        /// Gets the Datasource for this Provider
        /// </summary>
        public IRemoteDatasource DataSource
        {
            get
            {
                return this.dataSource;
            }
        }

        /// <summary>
        /// Gets the Settings for this Provider
        /// </summary>
        public ISettings Settings
        {
            get
            {
                return this.settings;
            }
        }

        /// <summary>
        /// Checks connection to the API.
        /// </summary>
        /// <returns>Returns the status of the check.</returns>
        public bool CheckConnection()
        {
            // The path is fixed and replaces any path already in SiteUrl; the query part of
            // SiteUrl is kept.
            var builder = new UriBuilder(this.settings.SiteUrl) { Path = "crm/api/Utils/CheckConnection/" };
            var responseText = this.dataSource.ReadString(builder.Uri);
            // A non-JSON reply or a reply without a "status" field throws here rather than
            // returning false.
            var jsonRes = JObject.Parse(responseText);
            return jsonRes["status"].ToString() == "ok";
        }

        /// <summary>
        /// Retrieve remote Contacts that have been changed since the last sync.
        /// </summary>
        /// <returns>List of <see cref="IContactBuilder"/> for the Changed Contacts</returns>
        public virtual IList<IContactBuilder> GetChangedContacts()
        {
            // With no site configured the caller gets an empty list, not null, so it can treat
            // this as "nothing changed".
            if (string.IsNullOrWhiteSpace(this.settings.SiteUrl))
            {
                Log.Debug("SiteUrl is missing from settings, skipping");
                return new List<IContactBuilder>();
            }

            var builder = new UriBuilder(this.settings.SiteUrl) { Path = this.ContactsApiPath };

            if (string.IsNullOrWhiteSpace(this.ContactsApiQuery))
            {
                // The "o" format writes a round-trip timestamp, e.g. 2020-03-01T12:00:00.0000000Z
                // for a UTC value, so the server gets the exact last sync moment.
                builder.Query = string.Format("lastSyncUtc={0:o}", this.settings.LastTaxContactSyncUtc);
            }
            else
            {
                // The extra query is appended as given, so it must not start with '?' or '&'.
                builder.Query = string.Format("lastSyncUtc={0:o}&{1}", this.settings.LastTaxContactSyncUtc, this.ContactsApiQuery);
            }

            Log.DebugFormat("... {0}", builder.Uri);

            using (var ms = new MemoryStream())
            {
                int statusCode = this.dataSource.ReadStream(builder.Uri, ms);

                // ReadStream leaves the position at the end of what it wrote; rewinding lets the
                // deserializer read from the start.
                ms.Position = 0;

                if (statusCode == 200)
                {
                    return this.DeserializeContacts(ms);
                }

                // Any non-200 status, including redirects, gives null, unlike the empty list for a
                // missing SiteUrl; callers must tell the two apart.
                return null;
            }
        }

        /// <summary>
        /// Common Contacts Deserialization Method
        /// </summary>
        /// <param name="ms">Memory Stream holding the Contact Data</param>
        /// <returns>List of <see cref="IContactBuilder"/></returns>
        protected virtual IList<IContactBuilder> DeserializeContacts(MemoryStream ms)
        {
            // Subclasses must override this; the base class has no wire format of its own.
            throw new Exception("Must implement DeserializeContacts method");
        }
    }
}
