/*
 * Caches, per generic instantiation, the variant type computed for a CLR type. It also tests
 * whether a type implements IReference or IEnumerable<TValue> by looking the interface up by name.
 */
using System;
using System.Collections.Generic;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Values.Proxy.Implementation
{
	public static class RuntimeVariantTypeGenericHelper<TValue, TObject>
	{
		/// <summary>
		/// Static per closed generic type, so each TValue/TObject pair is computed once. If
		/// FromType returns Unknown, the lookup repeats on every access.
		/// </summary>
		private static VariantType _type = VariantType.Unknown;

		public static VariantType VariantType
		{
			get
			{
				if (_type != VariantType.Unknown)
					return _type;
				_type = RuntimeVariantType.FromType<TValue>(typeof(TObject));
				return _type;
			}
		}
	}

	public static class RuntimeVariantTypeHelper<TValue>
	{
		/// <summary>
		/// The names are computed once per TValue, so GetInterface matches the interfaces by their
		/// full generic names.
		/// </summary>
		private static readonly string _iReferenceTypename = typeof(IReference).GenericFullName();
		private static readonly string _iEnumerableTypename = typeof(IEnumerable<TValue>).GenericFullName();

		public static bool ImplementsIReference(Type type)
		{
			return type.GetInterface(_iReferenceTypename) != null;
		}

		public static bool ImplementsIEnumerable(Type type)
		{
			return type.GetInterface(_iEnumerableTypename) != null;
		}
	}
}
