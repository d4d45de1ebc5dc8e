/*
 * Tags each packed value with one type byte, and every member's byte is distinct, so a reader can
 * branch on it. Combined values fold to single bytes: for example, DoubleZero is 0x10 | 0xC0,
 * which is 0xD0.
 */
namespace Sollavo.Core.Values.Proxy.Packing
{
	public enum PackedValueType: byte
	{
		IntegerZero    = 0x00 | 0x40,
		DoubleZero     = 0x10 | 0xC0,
		Double         = 0xDD,
		Unset          = 0x20 | 0x80,
		Sentinal       = 0xCE,
		Empty          = 0xAE,
		BoolFalse      = 0xB0,
		BoolTrue       = 0xB1,
		PositiveInt    = 0x81,
		NegativeInt    = 0x82,
		Guid           = 0x83,
		Decimal        = 0xDE,
		String         = 0xAA,
		ByteArray      = 0xBA,
		DateTime       = 0xDA,
		ValueList      = 0xC0,
		EnhancedValue  = 0x80 | 0x42,
		AppDefinedValue = 0x80 | 0xC3,
		// A reference; only a reader that can resolve references reads it back.
		Reference      = 0xAF
	}
}
