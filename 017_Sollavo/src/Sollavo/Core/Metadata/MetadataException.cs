/*
 * Exception for metadata that cannot be found, thrown by MetadataBase.GetValue for a missing key.
 */
using System;

namespace Sollavo.Core.Metadata
{
	public class MetadataException : Exception
	{
		public MetadataException(string message)
			:base(message)
		{
		}
	}
}
