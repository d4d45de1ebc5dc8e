/*
 * Formset descriptor with metadata; it checks a password or a salt and hash pair, and replaces an
 * old password with a new one.
 */
namespace Sollavo.Runtime.Structure.Forms.Common
{
    using Sollavo.Core.Identity;
    using Sollavo.Core.Metadata;

    using Client;

    public interface IFormsetDescriptor : IDescriptor<FormsetId>, IHasMetadata
    {
        void Verify(string password);

        void Verify(string salt, string hash);

        void SetPassword(string oldPassword, string newPassword);
    }
}
