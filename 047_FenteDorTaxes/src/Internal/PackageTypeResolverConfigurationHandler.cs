using System;
using System.Configuration;
using System.Xml;

namespace FenteDor.Taxes.Internal
{
    /// <summary>
    /// A class used to load Resolver configuration and evaluate filenames for a matching FileType.
    /// <example>
    /// <code>
    ///   <packageTypeRules>
    ///     <section name="packageTypeRules" type="FenteDor.Taxes.Internal.PackageTypeResolverConfigurationHandler, FenteDor.Taxes, Version=3.0.0.0, Culture=neutral, PublicKeyToken=null"/>
    ///     <packageTypeRules>
    ///       <rule pattern=".*(_Ind|_I|EP).*\.(DAT|TXT)$" packageType="Individual" />
    ///       <rule pattern= ".*(_CC|_TC).*\.(DAT|TXT)$" packageType="CCorp" />
    ///       <rule pattern= ".*_TS.*\.(DAT|TXT)$" packageType="SCorp" />
    ///       <rule pattern= ".*(_Ptr|_TP).*\.(DAT|TXT)$" packageType="Partnership" />
    ///       <rule pattern= ".*(_Fid|_TF).*\.(DAT|TXT)$" packageType="Fiduciary" />
    ///       <rule pattern= ".*(_Org|_TO).*\.(DAT|TXT)$" packageType="ClientOrganizer" />
    ///       <rule pattern= ".*_EB.*\.(DAT|TXT)$" packageType="EmployeeBenefit" />
    ///       <rule pattern= ".*_ET.*\.(DAT|TXT)$" packageType="EstateTax" />
    ///       <rule pattern= ".*_TE.*\.(DAT|TXT)$" packageType="EstateTax" />
    ///       <rule pattern= ".*(_Gift|_GF).*\.(DAT|TXT)$" packageType="GiftTax" />
    ///       <rule pattern= ".*(_Exempt|_EX).*\.(DAT|TXT)$" packageType="ExemptOrganization" />
    ///       <rule pattern= ".*(_Misc|_TX).*\.(DAT|TXT)$" packageType="Miscellaneous" />
    ///       <rule pattern= ".*(_PRInd).*\.(DAT|TXT)$" packageType="PuertoRicoIndividual" />
    ///       <rule pattern= ".*(_PRPTR).*\.(DAT|TXT)$" packageType="PuertoRicoPartnership" />
    ///       <rule pattern= ".*(_PRCorp).*\.(DAT|TXT)$" packageType="PuertoRicoCorporate" />
    ///     </packageTypeRules>
    ///   </packageTypeRules>
    /// </code>
    /// </example> 
    /// </summary>
    internal class PackageTypeResolverConfigurationHandler : IConfigurationSectionHandler
    {
        /// <summary>
        /// Rules are added in document order, which fixes match priority. packageType is looked up
        /// by Package.Name ignoring case. An unknown name quietly becomes Package.None instead of
        /// throwing, unlike the file type handler. A missing attribute or a non-element child
        /// throws NullReferenceException.
        /// </summary>
        static PackageTypeResolver LoadValues(PackageTypeResolver resolver, XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                string pattern = child.Attributes["pattern"].Value;
                Package type = Package.Parse(child.Attributes["packageType"].Value, Package.NameLookupBy.Name);
                resolver.Add(new PackageTypeRule(pattern, type));
            }
            return resolver;
        }

        #region IConfigurationSectionHandler Members
        /// <summary>
        /// parent and context are ignored; each call builds a new resolver from this node only.
        /// </summary>
        public virtual object Create(object parent, object context, XmlNode node)
        {
            return LoadValues(new PackageTypeResolver(), node);
        }

        #endregion
    }
}
