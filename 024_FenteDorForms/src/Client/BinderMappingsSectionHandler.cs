/*
 * Turns an XML configuration section into mapping groups. Each group element becomes a
 * MappingGroup for its package attribute. That group holds one Mapping per mapping child, parsed
 * from its entryPath, knownName and optional readOnly attributes. The result is a Hashtable of
 * groups keyed by package name without regard to case. Comments, whitespace and elements with
 * other names are skipped.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Xml;

namespace FenteDor.Forms.Client
{
	internal class BinderMappingsSectionHandler : IConfigurationSectionHandler
	{
		#region Private Methods

		/// <summary>
		/// Reading an attribute also removes it from the node, so each attribute can be read only
		/// once per node. A missing required attribute throws ConfigurationErrorsException, and a
		/// missing optional one gives an empty string.
		/// </summary>
		private static string GetAttributeValue(XmlNode node, string attribute, bool required)
		{
			XmlNode attribNode = node.Attributes.RemoveNamedItem(attribute);
			if (attribNode == null)
			{
				if (required)
				{
					throw new ConfigurationErrorsException("Attribute required: " + attribute);
				}
				return string.Empty;
			}
			else
			{
				return attribNode.Value;
			}
		}

		private static MappingGroup ProcessGroupSection(XmlNode groupSection)
		{
			string packageName = GetAttributeValue(groupSection, "package", true);

			// Keyed by known name with the default, case-sensitive comparison; a repeated known
			// name makes Hashtable.Add throw.
			Hashtable mappings = new Hashtable();
			foreach (XmlNode node in groupSection.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element)
				{
					if (string.Compare(node.LocalName, "mapping", StringComparison.OrdinalIgnoreCase) == 0)
					{
						string entryPath = GetAttributeValue(node, "entryPath", true);
						string knownName = GetAttributeValue(node, "knownName", true);

						bool readOnly = false;
						string strReadOnly = GetAttributeValue(node, "readOnly", false);
						if (!string.IsNullOrEmpty(strReadOnly))
						{
							// bool.Parse accepts "true" or "false" in any letter case and throws
							// FormatException for anything else.
							readOnly = bool.Parse(strReadOnly);
						}

						Mapping mapping = Mapping.Parse(knownName, readOnly, entryPath);
						mappings.Add(mapping.KnownName, mapping);
					}
				}
			}

			MappingGroup result = new MappingGroup(packageName, mappings);
			return result;
		}

		#endregion // Private Methods

		#region IConfigurationSectionHandler Impl

		public virtual object Create(object parent, object configContext, XmlNode section)
		{
			if(section == null )
			{
				throw new ArgumentNullException("section");
			}

			Hashtable groups = new Hashtable(StringComparer.OrdinalIgnoreCase);
			foreach (XmlNode node in section.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element)
				{
					if (string.Compare(node.LocalName, "group", StringComparison.OrdinalIgnoreCase) == 0)
					{
						MappingGroup group = ProcessGroupSection(node);
						// A second group for the same package, in any letter case, makes Add
						// throw.
						groups.Add(group.PackageName, group);
					}
				}
			}
			return groups;
		}

		#endregion IConfigurationSectionHandler Impl
	}
}
