/*
 * A covariant, read-only lazy value: it exposes the Value and whether that value has been created
 * yet.
 */
namespace System
{
	public interface ILazy<out T>
	{
		bool IsValueCreated { get; }
		T Value { get; }
	}
}
