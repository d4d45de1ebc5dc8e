namespace Melrilix.SyncCore
{
    using System;
    using System.Xml;
    using System.Xml.XPath;

    /// <summary>
    /// Data Class for OAuth Settings
    /// </summary>
    public class OAuthData
    {
        /// <summary>
        /// OAuth Refresh Token
        /// </summary>
        private string refreshToken;

        /// <summary>
        /// OAuth Access Token
        /// </summary>
        private string accessToken;

        /// <summary>
        /// Token Expiration Time in UTC
        /// </summary>
        private DateTime? accessTokenExpirationUtc;

        /// <summary>
        /// Token Issuance Time in UTC
        /// </summary>
        private DateTime? accessTokenIssueDateUtc;

        /// <summary>
        /// Gets or sets the OAuth Refresh Token
        /// </summary>
        public string RefreshToken { get => this.refreshToken; set => this.refreshToken = value; }

        /// <summary>
        /// Gets or sets the OAuth Access Token
        /// </summary>
        public string AccessToken { get => this.accessToken; set => this.accessToken = value; }

        /// <summary>
        /// Gets or sets the Token Expiration Time in UTC
        /// </summary>
        public DateTime? AccessTokenExpirationUtc { get => this.accessTokenExpirationUtc; set => this.accessTokenExpirationUtc = value; }

        /// <summary>
        /// Gets or sets the Token Issuance Time in UTC
        /// </summary>
        public DateTime? AccessTokenIssueDateUtc { get => this.accessTokenIssueDateUtc; set => this.accessTokenIssueDateUtc = value; }

        /// <summary>
        /// Deserializes an Xml Node into an OAuth Object
        /// </summary>
        /// <param name="nav">XPathNavigator object</param>
        /// <returns><see cref="OAuthData"/> Object</returns>
        public static OAuthData FromXml(XPathNavigator nav)
        {
            OAuthData ret = new OAuthData();
            if (nav != null)
            {
                // A missing RefreshToken or AccessToken element throws a NullReferenceException
                // here; the date elements may be absent.
                ret.RefreshToken = nav.SelectSingleNode("RefreshToken").Value;
                ret.AccessToken = nav.SelectSingleNode("AccessToken").Value;
                ret.AccessTokenExpirationUtc = GetNullableDateTime(nav.SelectSingleNode("AccessTokenExpirationUtc"));
                ret.AccessTokenIssueDateUtc = GetNullableDateTime(nav.SelectSingleNode("AccessTokenIssueDateUtc"));
            }

            return ret;
        }

        /// <summary>
        /// Serializes the OAuthData object into Xml.
        /// </summary>
        /// <param name="writer">XmlWriter Object</param>
        public void ToXml(XmlWriter writer)
        {
            writer.WriteStartElement("Oauth");
            writer.WriteElementString("RefreshToken", this.RefreshToken);
            writer.WriteElementString("AccessToken", this.AccessToken);
            // A null date formats as an empty string, which GetNullableDateTime reads back as
            // null.
            writer.WriteElementString("AccessTokenExpirationUtc", string.Format("{0:o}", this.AccessTokenExpirationUtc));
            writer.WriteElementString("AccessTokenIssueDateUtc", string.Format("{0:o}", this.AccessTokenIssueDateUtc));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Converts an XmlNode value into a Nullable DateTime
        /// </summary>
        /// <param name="nav">XPathNavigator Object</param>
        /// <returns>The value of the node, if any; otherwise null</returns>
        private static DateTime? GetNullableDateTime(XPathNavigator nav)
        {
            if (nav == null || nav.Value == string.Empty)
            {
                return null;
            }

            DateTime ret;
            // RoundtripKind keeps the Kind written by the "o" format, so a UTC value stays UTC
            // after a reload.
            if (DateTime.TryParseExact(nav.Value, "o", null, System.Globalization.DateTimeStyles.RoundtripKind, out ret))
            {
                return ret;
            }

            return null;
        }
    }
}
