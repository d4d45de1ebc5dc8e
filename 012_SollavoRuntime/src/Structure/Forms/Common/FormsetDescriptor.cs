/*
 * Pairs a formset id with a metadata store and keeps an optional password in that store as a salt
 * and hash pair under the StorageMetadata.PasswordSalt and PasswordHash keys. SetPassword checks
 * the old password through Verify before replacing both values. Both Verify overloads throw
 * InvalidCredentialException on a mismatch rather than returning a result.
 */
using System;
using System.Security.Authentication;
using Sollavo.Core.Metadata;
using Sollavo.Core.Security;
using Sollavo.Core.Storage;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Core.Identity;

namespace Sollavo.Runtime.Structure.Forms.Common
{
    /// <summary>
    ///  Describes a formset with some meta data that could be used for a index
    /// </summary>
    public class FormsetDescriptor : IFormsetDescriptor
    {
        #region Construction

        public FormsetDescriptor(FormsetId id, IMetadata metadata)
        {
            _id = id;
            _metadata = metadata;
        }

        /// <summary>
        /// Starts with a new DictionaryMetadata, so no salt or hash is stored and Verify accepts
        /// any password until SetPassword is called.
        /// </summary>
        public FormsetDescriptor(FormsetId id)
            : this(id, new DictionaryMetadata())
        {
        }

        #endregion

        #region IFormsetDescriptor

        public IMetadata Metadata
        {
            get { return _metadata; }
        }

        public FormsetId Id
        {
            get { return _id; }
        }

        #endregion

        #region Passwords

        /// <summary>
        /// The old password must pass Verify first, so a wrong one throws before either metadata
        /// value changes. The new values are written into the metadata object;
        /// StoredFormsetRepositoryContainer.UpdateFormsetDescriptor is the shown path that saves
        /// that metadata to the container.
        /// </summary>
        public void SetPassword(string oldPassword, string newPassword)
        {
            Verify(oldPassword);
            SaltedHash credentials = SaltedHash.Create(newPassword);
            _metadata.SetValue(StorageMetadata.PasswordSalt, (Variant)credentials.Salt);
            _metadata.SetValue(StorageMetadata.PasswordHash, (Variant)credentials.Hash);
        }

        public void Verify(string password)
        {
            string salt = Salt;
            string hash = Hash;

            // When just one of salt and hash is missing, this check fails and the pair is still
            // handed to SaltedHash.
            if (string.IsNullOrEmpty(salt) && string.IsNullOrEmpty(hash))
                return; // no password set, but this is valid

            SaltedHash credentials = SaltedHash.Create(salt, hash);
            if (!credentials.Verify(password))
                throw new InvalidCredentialException();
        }

        /// <summary>
        /// Compares the stored strings directly instead of hashing a password. A missing value
        /// reads as an empty string, so passing two empty strings matches a descriptor with no
        /// password.
        /// </summary>
        public void Verify(string salt, string hash)
        {
            if (String.Compare(Salt, salt, StringComparison.InvariantCulture) != 0 ||
                String.Compare(Hash, hash, StringComparison.InvariantCulture) != 0)
            {
                throw new InvalidCredentialException();
            }
        }

        /// <summary>
        /// A missing entry reads as an empty string, and Verify treats empty salt plus empty hash
        /// as no password at all.
        /// </summary>
        private string Salt
        {
            get
            {
                if (!_metadata.HasValue(StorageMetadata.PasswordSalt))
                    return string.Empty;
                return _metadata.GetMetadataValue(StorageMetadata.PasswordSalt).Value.AsString;
            }
        }

        private string Hash
        {
            get
            {
                if (!_metadata.HasValue(StorageMetadata.PasswordHash))
                    return string.Empty;
                return _metadata.GetMetadataValue(StorageMetadata.PasswordHash).Value.AsString;
            }
        }

        #endregion

        #region fields

        private readonly FormsetId _id; //!< Our main key, a unique ID
        private readonly IMetadata _metadata; //!< free to use for any purpose

        #endregion
    }
}
