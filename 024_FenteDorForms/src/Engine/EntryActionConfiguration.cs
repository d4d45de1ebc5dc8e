/*
 * Reads the "FenteDor.Forms/entryActions" configuration section. The handler builds an
 * EntryActionConfiguration whose parsing walks the "actions" and "triggers" children. It applies
 * add, remove and clear elements to EntryAction's static registry in document order, and passes
 * each "trigger" element to EntryTrigger.LoadTrigger. The registry is filled as a side effect of
 * parsing, so the returned object holds no state of its own.
 */
namespace FenteDor.Forms.Engine {
	using System;
	using System.Configuration;
	using System.Globalization;
	using System.Runtime.Serialization;
	using System.Xml;
	using FenteDor.Core;

	internal sealed class EntryActionConfiguration
	{
		private static void LoadActionsFromConfigurationXml(XmlNode node)
		{
			string name;
			string type;
			string method;
			// Elements run in document order, so a "clear" discards every action added before it;
			// unknown element names are ignored.
			foreach (XmlNode child in node.ChildNodes)
			{
				try
				{
					switch (child.Name)
					{
						case "add":
							name = ConfigurationHelper.GetAttributeValue(child, "name", true);
							// Checked here so a duplicate surfaces as a configuration error naming
							// the action, not as the registry's ArgumentException.
							if (EntryAction.IsDefined(name))
								throw ConfigurationHelper.CreateException("An action named {0} already exists. Either mutiple actions named {0} exist in the application configuration or a parent configuration already defines this action.", name);

							type = ConfigurationHelper.GetAttributeValue(child, "type", true);
							method = ConfigurationHelper.GetAttributeValue(child, "method", true);

							// Only the names are stored; a bad type or method is not detected
							// until the action is first called.
							EntryAction.AddAction(name, type, method);
							break;
						case "remove":
							name = ConfigurationHelper.GetAttributeValue(child, "name", true);
							EntryAction.RemoveAction(name);
							break;
						case "clear":
							EntryAction.ClearActions();
							break;
					}
				}
				catch (ConfigurationErrorsException x)
				{
					// Configuration errors are rethrown unchanged so they aren't wrapped a second
					// time.
					throw x;
				}
				catch (Exception x)
				{
					// Any other failure is wrapped together with the offending element's XML.
					throw ConfigurationHelper.CreateException("Exception while parsing EntryActions in {0}", x, child.OuterXml);
				}
			}
		}

		private static void LoadTriggersFromConfigurationXml(XmlNode node)
		{
			foreach (XmlNode child in node.ChildNodes)
				if (child.Name == "trigger")
					EntryTrigger.LoadTrigger(child);
		}

		public void LoadFromConfigurationXml(XmlNode node)
		{
			foreach (XmlNode child in node.ChildNodes)
			{
				switch (child.Name)
				{
					case "actions":
						LoadActionsFromConfigurationXml(child);
						break;
					case "triggers":
						LoadTriggersFromConfigurationXml(child);
						break;
				}
			}
		}
		public static EntryActionConfiguration LoadConfig()
		{
			// GetSection runs the handler; the result is null when the section is absent or has
			// another handler type.
			return ConfigurationManager.GetSection("FenteDor.Forms/entryActions") as EntryActionConfiguration;
		}
	}

	internal class EntryActionConfigurationHandler :
		IConfigurationSectionHandler
	{
		/// <summary>
		/// Neither parent nor context is consulted; actions registered earlier stay in the static
		/// registry.
		/// </summary>
		public virtual object Create(object parent, object context, XmlNode node)
		{
			EntryActionConfiguration result = new EntryActionConfiguration();
			result.LoadFromConfigurationXml(node);
			return result;
		}
	}

	[Serializable]
	public class EntryActionException :
		Exception
	{
		public EntryActionException() : base()
		{ }
		public EntryActionException(string message) : base(message)
		{ }
		/// <summary>
		/// Arguments are formatted with the invariant culture, so output doesn't vary by locale;
		/// malformed braces in message throw FormatException.
		/// </summary>
		public EntryActionException(string message, params object[] args) : base(string.Format(CultureInfo.InvariantCulture, message, args))
		{ }
		public EntryActionException(string message, Exception inner) : base(message, inner)
		{ }
		public EntryActionException(string message, Exception inner, params object[] args) : base(string.Format(CultureInfo.InvariantCulture, message, args), inner)
		{ }
		protected EntryActionException(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }
	}
}
