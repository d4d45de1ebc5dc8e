/*
 * COM-visible list of filing targets with a fixed Guid. Members carry implicit values from None at
 * 0 to Standalone at 18, so inserting one renumbers every later member.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.ElectronicFiling
{
    [ComVisible(true), Serializable]
    [Guid("6C2CB4FF-52F6-4d12-8674-9A5709930C72")]
    public enum EFileAgencyTarget
    {
        None,
        Federal,
        FederalState,
        FederalStateOnly,
        StandAloneState,
        FederalMef,
        StateMef,
        City,
        FampMef,
        Famp,
        ThirdParty,
        Web,
        StateOnly,
        StateLegacy,
        FederalAndState,
        FederalMefOnly,
        StateMefOnly,
        FederalLegacy,
        Standalone
    }
}
