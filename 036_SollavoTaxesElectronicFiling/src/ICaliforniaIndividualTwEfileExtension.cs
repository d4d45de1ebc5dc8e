using System;
using Sollavo.Taxes.ElectronicFiling.Proxy;
using CABusiness = Sollavo.Taxes.ElectronicFiling.Proxy.CABusiness;

namespace Sollavo.Taxes.ElectronicFiling
{
    /// <summary>
    /// The California manifest codes of an efile, read from its agency and state submission type
    /// (540, 540NR for individuals; 100, 100S, 100W, 565, 568 for businesses).
    /// </summary>
    public static class ICaliforniaIndividualTwEfileExtension
    {
        /// <summary>
        /// The federal agency gives IRS; a state gives its state code, for example CA gives CAST.
        /// </summary>
        public static GovernmentCodeType GovernmentCode(this ITwEfile efile)
        {
            if (new PackageTypeUtils().IsFederalAgency(efile.AgencyId))
            {
                return GovernmentCodeType.IRS;
            }

            return (GovernmentCodeType)Enum.Parse(typeof(GovernmentCodeType), efile.AgencyId + "ST", true);
        }

        public static CAReturnType SubmissionType(this ITwEfile efile)
        {
            return SubmissionManifestEfileTypeHelper.ParseXmlEnum<CAReturnType>(efile.StateSubmissionType);
        }

        public static CASubmissionCategoryType SubmissionCategoryType(this ITwEfile efile)
        {
            return (CASubmissionCategoryType)Enum.Parse(typeof(CASubmissionCategoryType), efile.SubmissionCategory.ToString());
        }

        public static CABusiness.CAReturnType CaBusinessSubmissionType(this ITwEfile efile)
        {
            return SubmissionManifestEfileTypeHelper.ParseXmlEnum<CABusiness.CAReturnType>(efile.StateSubmissionType);
        }

        /// <summary>
        /// 565 and 568 are partnership returns; the other business returns are corporate.
        /// </summary>
        public static CABusiness.CASubmissionCategoryType CaBusinessSubmissionCategoryType(this ITwEfile efile)
        {
            switch (efile.CaBusinessSubmissionType())
            {
                case CABusiness.CAReturnType.Item565:
                case CABusiness.CAReturnType.Item568:
                    return CABusiness.CASubmissionCategoryType.PART;
                default:
                    return CABusiness.CASubmissionCategoryType.CORP;
            }
        }
    }
}
