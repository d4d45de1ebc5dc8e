using System.IO;
using System.Xml.Serialization;

namespace Sollavo.LorviLin.IFirm.Model
{
	/// <summary>
	/// Reads a contactdefinition.xml (root TwContactDefinitions) into <see cref="ContactDefinitions"/>
	/// </summary>
	public static class TwContactDefinitions
	{
		/// <summary>
		/// Deserializes the mapping file at <paramref name="mapFilePath"/>
		/// </summary>
		public static ContactDefinitions Build(string mapFilePath)
		{
			using (var stream = File.OpenRead(mapFilePath)) {
				return (ContactDefinitions)new XmlSerializer(typeof(ContactDefinitions)).Deserialize(stream);
			}
		}
	}
}
