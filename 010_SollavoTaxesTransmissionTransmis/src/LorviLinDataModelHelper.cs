using Sollavo.Taxes.DataModel;
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Transmission.TransmissionPackage
{
    /// <summary>
    /// Class used to determine the Lorvilin specific values that pertain to the 
    /// Sollavo.Taxes.DataModel namespace.
    /// </summary>
    [CLSCompliant(true)]
    [Guid("2AAA3DD0-C7EB-4CF3-9A7B-10BD4704D1E0")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class LorviLinDataModelHelper
    {
        /// <summary>
        ///  Gets the product type identifier.
        /// </summary>
        /// <returns>
        /// Returns the integer enum value of Lorvilin.
        /// </returns>
        public Int32 GetProductTypeId()
        {
            // The value comes from the data model's Product.TWD entry, so COM clients see the same
            // identifier the rest of the library uses.
            return Product.TWD.Id;
        }

        /// <summary>
        /// Gets the name of the product type.
        /// </summary>
        /// <returns>
        /// Returns the name of the Product Type of Lorvilin.
        /// </returns>
        public String GetProductTypeName()
        {
            return Product.TWD.Name;
        }

        /// <summary>
        /// Gets the package type identifier.
        /// </summary>
        /// <param name="twoLetterPkgId">The two letter package id.</param>
        /// <returns>
        /// Returns the integer enum value of the Lorvilin package.
        /// </returns>
        public Int32 GetPackageTypeId(String twoLetterPkgId)
        {
            // No validation happens here; how an unknown or malformed two-letter id is handled is
            // left to Package.ParseTwoLetterId.
            return Package.ParseTwoLetterId(twoLetterPkgId).Id;
        }

        /// <summary>
        /// Gets the return type identifier.
        /// </summary>
        /// <param name="twoLetterPkgId">The two letter package id.</param>
        /// <returns>
        /// Returns an ID number which represents the ReturnType
        /// this ReturnType cooresponds to a cooresponding EfileType 
        /// through the method GetAldenoReturnTypeId, or -1 when none applies.
        /// </returns>
        public Int32 GetReturnTypeId(String twoLetterPkgId)
        {
            //1.0.0.12231 - added code to handle bank apps since they don't have a package associated
            if (twoLetterPkgId.Length > 1)
            {
                // Only ids of two or more characters are parsed as packages; shorter ids skip
                // straight to the bank lookup below.
                Package p = Package.ParseTwoLetterId(twoLetterPkgId);
                // Package ids outside this list, such as 9, fall out of the switch and are then
                // tried as a bank id.
                switch (p.Id)
                {
                    case 5:
                        return ReturnType.NonProfit.Id;
                    case 6:
                        return ReturnType.Individual.Id;
                    case 7:
                        return ReturnType.Fiduciary.Id;
                    case 8:
                        return ReturnType.Partnership.Id;
                    case 10:
                        return ReturnType.SCORP.Id;
                    case 11:
                        return ReturnType.Corporate.Id;
                    case 12:
                        return ReturnType.EmployeeBenefit.Id;
                    case 13:
                        return ReturnType.BusinessExtension.Id;
                }
            }

            //it's not a standard packages, test whether it is a bank app
            Bank bank = Bank.ParseId(twoLetterPkgId);
            // A non-null bank means the id named a bank application, which has no package of its
            // own.
            if (bank != null)
            {
                return ReturnType.BankApp.Id;
            }

            // -1 tells the caller that the id matched neither a listed package nor a bank.
            return -1;
        }

        /// <summary>
        /// Gets the name of the return type.
        /// </summary>
        /// <param name="returnTypeId">The return type id.</param>
        /// <returns>
        /// Returns the name of the return type from the 
        /// Sollavo.Taxes.DataModel namespace
        /// </returns>
        public String GetReturnTypeName(Int32 returnTypeId)
        {
            // The name is read straight off the parse result, so the id must be one
            // ReturnType.ParseId recognises.
            return ReturnType.ParseId(returnTypeId).Name;
        }

        /// <summary>
        /// Gets the return sub type identifier.
        /// </summary>
        /// <param name="isExtensionReturn">if set to <c>true</c> [is extension return].</param>
        /// <returns>
        /// Returns the integer enum value of the Lorvilin ReturnSubType 
        /// which determines whether the form being sent is an extension 
        /// or not.
        /// </returns>
        public Int32 GetReturnSubTypeId(Boolean isExtensionReturn)
        {
            // The only choice is extension versus ordinary return, so each flag value always maps
            // to one of two ids.
            if (isExtensionReturn)
            {
                return ReturnSubType.Extension.Id;
            }
            else
            {
                return ReturnSubType.Return.Id;
            }
        }

        /// <summary>
        /// Gets the name of the return sub type.
        /// </summary>
        /// <param name="returnSubTypeId">The return sub type id.</param>
        /// <returns>
        /// Returns the name of the Lorvilin Sub Type in the Sollavo.Taxes.DataModel.
        /// </returns>
        public String GetReturnSubTypeName(Int32 returnSubTypeId)
        {
            return ReturnSubType.ParseId(returnSubTypeId).Name;
        }

        /// <summary>
        /// Gets the jurisdiction type identifier.
        /// </summary>
        /// <param name="twoLetterAgencyId">The two letter agency id.</param>
        /// <returns>
        /// Returns the integer enum value of the Lorvilin Jurisdiction type
        /// associated with the curent efile jurisdiction.
        /// </returns>
        public Int32 GetJurisdictionTypeId(String twoLetterAgencyId)
        {
            // The two-letter value is parsed as an e-file agency code, not as a package id.
            return Jurisdiction.ParseAldenoType(twoLetterAgencyId).Id;
        }

        /// <summary>
        /// Gets the name of the jurisdiction type.
        /// </summary>
        /// <param name="jurisdictionTypeId">The jurisdiction type id.</param>
        /// <returns>
        /// Returns the name of the Lorvilin Jurisdiction type in the 
        /// Sollavo.Taxes.DataModel.
        /// </returns>
        public String GetJurisdictionTypeName(Int32 jurisdictionTypeId)
        {
            return Jurisdiction.ParseId(jurisdictionTypeId).Name;
        }

        /// <summary>
        /// Gets the Lorvilin itteration of Efcs type.
        /// </summary>
        /// <param name="pkgTypeId">The integer value of the package id.</param>
        /// <param name="returnSubTypeId">The integer value of the return sub type id.</param>
        /// <param name="jurisdictionId">The integer vlaue of the jurisdiction id.</param>
        /// <returns>
        /// Returns the integer value of the efile type found for the given values.
        /// </returns>
        public Int32 GetEfileTypeId(Int32 pkgTypeId,
            Int32 returnSubTypeId, Int32 jurisdictionId)
        {
            // This overload has no filing period and casts the lookup result to an int; the
            // overload below takes a yymm period and reads Id.
            return (Int32)EfileType.Lookup(pkgTypeId,
                returnSubTypeId, jurisdictionId);
        }

        /// <summary>
        /// Gets the efile type id.
        /// </summary>
        /// <param name="returnTypeId">The return type id.</param>
        /// <param name="returnSubTypeId">The return sub type id.</param>
        /// <param name="jurisdictionId">The jurisdiction id.</param>
        /// <param name="period">Filing period yymm.</param>
        /// <returns>
        /// The efile type id.
        /// </returns>
        public Int32 GetEfileTypeId(int returnTypeId,
            int returnSubTypeId, int jurisdictionId, int period)
        {
            // The period is yymm, so a filing period of March 2024 is passed as 2403.
            return EfileType.Lookup(returnTypeId, returnSubTypeId, jurisdictionId, period).Id;
        }

        /// <summary>
        /// Gets the name of the efile type.
        /// </summary>
        /// <param name="efileTypeId">The efile type id.</param>
        /// <returns>
        /// Returns the name of the EfileType object in the 
        /// DataModel.
        /// </returns>
        public String GetEfileTypeName(Int32 efileTypeId)
        {
            return EfileType.ParseId(efileTypeId).Name;
        }

        /// <summary>
        /// Gets the aldeno return type id.
        /// </summary>
        /// <param name="returnTypeId">The return type id.</param>
        /// <param name="returnSubTypeId">The return sub type id.</param>
        /// <returns>
        /// Returns the identifier of the aldeno returntype
        /// </returns>
        public String GetAldenoReturnTypeId(int returnTypeId, int returnSubTypeId)
        {
            // Both ids are parsed before use, so each must be known to ReturnType and
            // ReturnSubType, not just to AldenoReturnType.
            return AldenoReturnType.ParseAldenoTypes(ReturnType.ParseId(returnTypeId).Id, ReturnSubType.ParseId(returnSubTypeId).Id).Id;
        }

        /// <summary>
        /// Gets the name of the aldeno return type.
        /// </summary>
        /// <param name="aldenoReturnTypeId">The aldeno return type id.</param>
        /// <returns>
        /// Returns the name of the AldenoReturnType
        /// </returns>
        public string GetAldenoReturnTypeName(string aldenoReturnTypeId)
        {
            // Unlike the other lookups, the aldeno return type id is a string.
            return AldenoReturnType.ParseId(aldenoReturnTypeId).Name;
        }
    }
}
