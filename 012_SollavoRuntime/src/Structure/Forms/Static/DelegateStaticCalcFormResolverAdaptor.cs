/*
 * Adapts a plain function to IStaticCalcFormResolver, so any delegate from a FormMasterId to a
 * form can be used where a resolver is expected.
 */
using System;
using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.Structure.Forms.Static
{
	public class DelegateStaticCalcFormResolverAdaptor : IStaticCalcFormResolver
	{
		private readonly Func<FormMasterId, IStaticCalcForm> _resolver;

		public DelegateStaticCalcFormResolverAdaptor(Func<FormMasterId, IStaticCalcForm> resolver)
		{
			_resolver = resolver;
		}

		public IStaticCalcForm Resolve(FormMasterId id)
		{
			return _resolver(id);
		}
	}
}
