/*
 * COM-visible package kinds with explicit values. none is 10 rather than 0, so an unset field of
 * this type reads as individual.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.ElectronicFiling
{
    [ComVisible(true), Serializable]
    [Guid("9C10AC16-47B9-47AF-89EE-94F4CC2994B6")]
    public enum EfilePackageType
    {
        individual = 0,
        scorp = 1,
        ccorp = 2,
        partnership = 3,
        fiduciary = 4,
        EmplBenefitR = 5,
        EstateTax = 6,
        GiftTax = 7,
        ExemptOrgR = 8,
        Misc = 9,
        none = 10
    }
}
