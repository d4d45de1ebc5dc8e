namespace Sollavo.Taxes.eSignature.Signix.Model
{
    /// <summary>
    /// Builds the participants of a request (ISignixESignatureRequest.ParticipantBuilder).
    /// </summary>
    public interface IParticipantBuilder
    {
    }
}
