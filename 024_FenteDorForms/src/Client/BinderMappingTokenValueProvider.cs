/*
 * Looks up a token by its TokenName among BinderMapping's known entries for the binder given to
 * the constructor, and returns that entry's Value.
 */
using System;
using FenteDor.Core;
using FenteDor.Forms.Engine;
using FenteDor.Forms.Views;

namespace FenteDor.Forms.Client
{
	public class BinderMappingTokenValueProvider : ITokenValueProvider
	{
		#region Member Variables

		private Binder _binder;

		#endregion

		public BinderMappingTokenValueProvider(Binder binder)
		{
			_binder = binder;
		}

		#region ITokenValueProvider Members

		public object GetValue(IToken token)
		{
			if (token == null)
				throw new ArgumentNullException("token");

			var entries = BinderMapping.GetKnownEntries(_binder);
			EntryValue ev;
			// A name with no entry yields string.Empty rather than null.
			if (!entries.TryGetValue(token.TokenName, out ev))
				return string.Empty;

			return ev.Value;
		}

        public string Name
        {
            get
            {
                return "bindermapping";
            }
        }

		#endregion
	}
}
