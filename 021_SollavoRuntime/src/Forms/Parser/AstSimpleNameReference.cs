/*
 * Represents a bare name in a parsed reference; it reports LocalName as its reference type and
 * serializes as a LocalName element whose text is Name.
 */
using System.Xml.Linq;
using Sollavo.Runtime.Parser;

namespace Sollavo.Runtime.Forms.Parser {

	public class AstSimpleNameReference : AstReference {
		public string Name;

		public override string ToString() {
			return Name;
		}

		#region Overrides

		public override AstReferenceType ReferenceType {
			get {
				return AstReferenceType.LocalName;
			}
		}
		public override XElement ToXml() {
			return new XElement("LocalName", Name);
		}

		#endregion
	}
}
