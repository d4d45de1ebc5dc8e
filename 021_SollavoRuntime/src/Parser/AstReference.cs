/*
 * Abstract base for the reference values that reference AST nodes carry.
 */
using System.Xml.Linq;

namespace Sollavo.Runtime.Parser {
	public abstract class AstReference {

		protected AstReference() {
		}

		public abstract AstReferenceType ReferenceType { get; }

		public abstract XElement ToXml();

	}
}
