/*
 * An axis whose values are FormMasterId records of a year, a name, and an optional version and
 * period. It has the same converters as the form key axis. In the binary and stream forms, a
 * missing version or period is written as NaNPos (-1), and any negative number read back becomes
 * null. The text output is the name alone. The hash covers name, axis id, version and period but
 * not year, so ids that differ only in year get the same hash.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Sollavo.Core.Collections;
using Sollavo.Core.IO;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.Structure.Forms.Common {
	public class UniformIdAxisFormMaster : UniformIdAxis {

		private const int NaNPos = -1;

		public UniformIdAxisFormMaster( int id, string axisName, string keyName )
			: base( id, axisName, keyName ) {
		}

		public override bool IsRelative { get { return false; } }

		public override RawValue ToRawVariant( object value ) {
			var formMaster = ( FormMasterId ) value;
			RawValue year = RawValue.Create( formMaster.Year );
			RawValue name = RawValue.Create( formMaster.Name );
			RawValue version = RawValue.CreateNullable( formMaster.Version );
			RawValue period = RawValue.CreateNullable( formMaster.Period );
			// Four positional slots in the order year, name, version, period. FromRawVariant reads
			// them back by index in that same order.
			return RawValue.Create( new[] { year, name, version, period } );
		}

		public override object FromRawVariant( RawValue value ) {
			List<RawValue> values = value.ActualValue<IEnumerable<RawValue>>().ToList();
			return new FormMasterId {
				Year = values[ 0 ].AsInt32,
				Name = values[ 1 ].ActualNullableString(),
				Version = values[ 2 ].ActualNullableInteger(),
				Period = values[ 3 ].ActualNullableInteger()
			};
		}

		public override void ValueString( object value, StringBuilder dest ) {
			var formMaster = ( FormMasterId ) value;
			dest.Append( formMaster.Name );
		}

		public override int GetValueHashCode( object value ) {
			var formMaster = ( FormMasterId ) value;
			uint hash = Hashing.BeginHashWithString( formMaster.Name );
			hash = ( hash ^ ( uint ) AxisId ) * 16777619u;
			// A missing version or period contributes 85 to the hash, the same as an actual 85.
			hash = ( hash ^ ( uint ) formMaster.Version.GetValueOrDefault( 85 ) ) * 16777619u;
			hash = ( hash ^ ( uint ) formMaster.Period.GetValueOrDefault( 85 ) ) * 16777619u;
			return ( int ) hash;
		}

		public override void WriteValue( BinaryWriter writer, object value ) {
			var formMaster = ( FormMasterId ) value;
			writer.Write( formMaster.Name );
			writer.Write7BitEncodedInt( formMaster.Year );
			// Field order is name, year, version, period, and both read methods consume them in
			// that order. Written through 7-bit encoding, -1 takes five bytes but reads back as
			// -1.
			writer.Write7BitEncodedInt( formMaster.Version.GetValueOrDefault( NaNPos ) );
			writer.Write7BitEncodedInt( formMaster.Period.GetValueOrDefault( NaNPos ) );
		}

		public override object ReadValue( BinaryReader reader ) {
			string name = reader.ReadString();
			int year = reader.Read7BitEncodedInt();
			int version = reader.Read7BitEncodedInt();
			int period = reader.Read7BitEncodedInt();

			// Passes period before version, the reverse of the read order. For example, version 3
			// with no period is written as 3 then -1 and comes back as version 3, period null.
			return FormMasterId.Create( year, name,
				period < 0 ? default( int? ) : period,
				version < 0 ? default( int? ) : version );
		}

		public override void WriteValueToStream( IStreamWriter<RawValue> writer, object value ) {
			var formMaster = ( FormMasterId ) value;
			writer.Write( formMaster.Name );
			writer.Write( formMaster.Year );
			writer.Write( formMaster.Version.GetValueOrDefault( NaNPos ) );
			writer.Write( formMaster.Period.GetValueOrDefault( NaNPos ) );
		}

		public override object ReadValueFromStream( IStreamReader<RawValue> reader ) {
			string name = reader.ReadString();
			int year = reader.ReadInt();
			int version = reader.ReadInt();
			int period = reader.ReadInt();

			return FormMasterId.Create( year, name,
				period < 0 ? default( int? ) : period,
				version < 0 ? default( int? ) : version );
		}
	}
}
