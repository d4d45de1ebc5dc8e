/*
 * A resolver that ignores storage and returns a new, empty StaticCalcForm built from the requested
 * id on every call.
 */
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Forms.Static.Standard;

namespace Sollavo.Runtime.Structure.Forms.Static
{
	public class StaticCalcFormResolverThatCreatesEmptyCalcForm : IStaticCalcFormResolver
	{
		public IStaticCalcForm Resolve(FormMasterId id)
		{
			return new StaticCalcForm(id);
		}
	}
}
