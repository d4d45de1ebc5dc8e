using System;
using System.Configuration;
using System.Xml;

namespace FenteDor.Taxes.Internal
{
    /// <summary>
    /// A class used to load Resolver configuration and evaluate filenames for a matching FileType.
    /// <example>
    /// <nobr><code>
    /// &lt;fileTypeRules&gt;
    /// &lt;section name=&quot;fileTypeRules&quot; type=&quot;FenteDor.Taxes.Internal.FileTypeResolverConfigurationHandler, FenteDor.Taxes, Version=3.0.0.0, Culture=neutral, PublicKeyToken=null&quot;/&gt;
    ///  &lt;fileTypeRules&gt;
    ///   &lt;rule pattern=&quot;_(EPACKAGE|EPACKAGTS)\..*\.(DAT|TXT)$&quot; fileType=&quot;EPackage&quot; /&gt;
    ///   &lt;rule pattern=&quot;_(ECTF_RSP)\..*\.(DAT|TXT)$&quot; fileType=&quot;Efile&quot; /&gt;
    ///   &lt;rule pattern=&quot;_(EFW2_RTS)\..*\.(DAT|TXT)$&quot; fileType=&quot;Efile&quot; /&gt;
    ///   &lt;rule pattern=&quot;_(EFW2_RST)\.*U\.\.*(DAT|TXT)$&quot; fileType=&quot;Efile&quot; /&gt;
    ///   &lt;rule pattern=&quot;_(EFW2c_RST)\.*F\.*.(DAT|TXT)&quot; fileType=&quot;Efile&quot; /&gt;
    ///   &lt;rule pattern=&quot;_(EFW2_XML_RST)\.+f\..*\.(DAT|TXT)$&quot; fileType=&quot;Efile&quot; /&gt;
    ///   &lt;rule pattern=&quot;_(EFW2_XML_RTS)\..*\.(DAT|TXT)$&quot; fileType=&quot;Efile&quot; /&gt;
    ///   &lt;rule pattern=&quot;_(EF1040S_RSP)\..*\.(DAT|TXT)$&quot; fileType=&quot;Efile&quot; /&gt;
    ///   &lt;rule pattern=&quot;_(EF1064S_RSP)\..*\.(DAT|TXT)$&quot; fileType=&quot;Efile&quot; /&gt;
    ///   &lt;rule pattern=&quot;_(ETKN_RSP)\..*\.(DAT|TXT)$&quot; fileType=&quot;Efile&quot; /&gt;
    ///   &lt;rule pattern=&quot;_(ECNV_RSP)\..*\.(DAT|TXT)$&quot; fileType=&quot;Efile&quot; /&gt;
    ///   &lt;rule pattern=&quot;_(EAMPSP_RSP)\..*\.(DAT|TXT)$&quot; fileType=&quot;Efile&quot; /&gt;
    ///   &lt;rule pattern=&quot;_(PR_IND_RSP)\..*\.(DAT|TXT)$&quot; fileType=&quot;Efile&quot; /&gt;
    ///   &lt;rule pattern=&quot;_(PR_CORP_RSP)\..*\.(DAT|TXT)$&quot; fileType=&quot;Efile&quot; /&gt;
    ///   &lt;/fileTypeRules&gt;
    /// &lt;/code><nobr>
    /// </example>
    /// </summary>
    internal class FileTypeResolverConfigurationHandler : IConfigurationSectionHandler
    {

        /// <summary>
        /// Each child becomes one rule in document order, and that order is match priority because
        /// the resolver stops at the first hit. A missing attribute, or a non-element child such as
        /// an XML comment, throws NullReferenceException. An unknown fileType throws from
        /// Enum.Parse, which is case-sensitive.
        /// </summary>
        static FileTypeResolver LoadValues(FileTypeResolver resolver, XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                string strFileType = child.Attributes["fileType"].Value;
                FileType type = (FileType)Enum.Parse(typeof(FileType), strFileType);
                FileTypeRule rule = new FileTypeRule(child.Attributes["pattern"].Value, type);
                resolver.Add(rule);
            }

            return resolver;
        }

        #region IConfigurationSectionHandler Members
        /// <summary>
        /// Called by the configuration system; parent and context are ignored, so the resolver is
        /// built from this node alone.
        /// </summary>
        public virtual object Create(object parent, object context, XmlNode node)
        {
            return LoadValues(new FileTypeResolver(), node);
        }

        #endregion
    }
}
