/*
 * Declares a predicate delegate that tests an untyped context object.
 */
namespace FenteDor.Diagnostics.Core
{
	internal delegate bool Predicate(object context);
}
