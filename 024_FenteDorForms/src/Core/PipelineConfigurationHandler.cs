/*
 * Configuration section handler that builds a Pipelines object and lets it load its own values
 * from the section's XML node before returning it.
 */
#region using...

using System.Configuration;
using System.Xml;

#endregion

namespace FenteDor.Forms.Core
{
    internal class PipelineConfigurationHandler : IConfigurationSectionHandler
    {
        #region IConfigurationSectionHandler Members

        public virtual object Create(object parent, object context, System.Xml.XmlNode node)
        {
            Pipelines pipelines = new Pipelines();
            pipelines.LoadValuesFromConfigurationXml(node);
            return pipelines;
        }
        #endregion
    }
}
