using Sollavo.Core.Values.Proxy;

namespace Sollavo.Runtime.Values.Proxy
{
	/// <summary>
	///		Provides the alternate behavior of scalar types in isolated or
	///		distributed use.
	/// </summary>
	/// <typeparam name="TDstValue">The common super-type of all "alternate" scalar
	///		value types in the destination context</typeparam>
	/// <typeparam name="TSrcValue">The common super-type of all "alternate" scalar
	///		value types in the source context</typeparam>
	public interface IValueDuplicator<TSrcValue, TDstValue>
	{
		/// <summary>
		/// Converts a value from the source value family to the destination family.
		/// </summary>
		TDstValue DuplicateValue(TSrcValue source);
	}
}
