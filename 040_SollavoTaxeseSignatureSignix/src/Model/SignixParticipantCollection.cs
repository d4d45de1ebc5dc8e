using System.Collections.ObjectModel;
using Sollavo.Taxes.eSignature.Signix.Proxy;

namespace Sollavo.Taxes.eSignature.Signix.Model
{
    /// <summary>
    /// The participants of a request, which SignixEnumerator walks by index.
    /// </summary>
    public class SignixParticipantCollection : Collection<MemberInfoType>
    {
    }
}
