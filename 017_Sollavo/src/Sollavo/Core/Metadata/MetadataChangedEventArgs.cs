/*
 * Event data for MetadataChanged carrying the kind of change, the descriptor affected and the
 * value object, all fixed at construction. For a delete of an absent key, Value is null.
 */
using System;

namespace Sollavo.Core.Metadata
{
	public class MetadataChangedEventArgs<T> : EventArgs
	{
		public MetadataChangedEventArgs(MetadataChangeKind eventKind, MetadataTypeDescriptor typeDescriptor,
		                                IMetadataValue<T> value)
		{
			EventKind = eventKind;
			TypeDescriptor = typeDescriptor;
			Value = value;
		}

		public MetadataChangeKind EventKind { get; private set; }
		public MetadataTypeDescriptor TypeDescriptor { get; private set; }
		public IMetadataValue<T> Value { get; private set; }
	}
}
