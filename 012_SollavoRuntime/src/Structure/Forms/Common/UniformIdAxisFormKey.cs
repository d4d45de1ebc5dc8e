/*
 * An axis whose values are FormKey pairs of a name and an instance number. It converts them to and
 * from raw variants, text, binary and raw-value streams, and computes a hash. Every read method
 * must consume fields in the order its matching write produced them, which is name first and then
 * instance.
 */
using System.IO;
using System.Text;
using Sollavo.Core.Collections;
using Sollavo.Core.IO;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;

namespace Sollavo.Runtime.Structure.Forms.Common {
	public class UniformIdAxisFormKey : UniformIdAxis {

		public UniformIdAxisFormKey( int id, string axisName, string keyName )
			: base( id, axisName, keyName ) {
		}

		public override bool IsRelative { get { return false; } }

		public override RawValue ToRawVariant( object value ) {
			var formKey = ( FormKey ) value;
			RawValue name = RawValue.Create( formKey.Name );
			RawValue instance = RawValue.Create( formKey.InstanceId );
			// Stores the name as the value and the instance as the extra data of an EnhancedValue.
			// FromRawVariant unpacks the same two slots.
			return RawValue.Create( new EnhancedValue<RawValue>( name, instance ) );
		}

		public override object FromRawVariant( RawValue value ) {
			var enhanced = value.ActualValue<EnhancedValue<RawValue>>();
			string name = enhanced.Value.AsString;
			int instance = enhanced.ExtraData.AsInt32;
			return FormKey.Create( name, instance );
		}

		public override void ValueString( object value, StringBuilder dest ) {
			var formKey = ( FormKey ) value;
			dest.Append( formKey.Name );
			dest.Append( ':' );
			// The text form is name colon instance: a key named Tax with instance 2 becomes Tax:2.
			dest.Append( formKey.InstanceId );
		}

		public override int GetValueHashCode( object value ) {
			var formKey = ( FormKey ) value;
			uint hash = Hashing.BeginHashWithString( formKey.Name );
			// Each step XORs in a field and multiplies by 16777619, as in FNV hashing. Mixing in
			// AxisId makes an equal key hash differently on FormInstance (11) and FormView (23).
			hash = ( hash ^ ( uint ) AxisId ) * 16777619u;
			hash = ( hash ^ ( uint ) formKey.InstanceId ) * 16777619u;
			return ( int ) hash;
		}

		public override void WriteValue( BinaryWriter writer, object value ) {
			var formKey = ( FormKey ) value;
			writer.Write( formKey.Name );
			// Written as a 7-bit encoded int, so small non-negative instances take a single byte.
			// ReadValue must use Read7BitEncodedInt to match.
			writer.Write7BitEncodedInt( formKey.InstanceId );
		}

		public override object ReadValue( BinaryReader reader ) {
			string name = reader.ReadString();
			int instance = reader.Read7BitEncodedInt();
			return FormKey.Create( name, instance );
		}

		public override void WriteValueToStream( IStreamWriter<RawValue> writer, object value ) {
			var formKey = ( FormKey ) value;
			writer.Write( formKey.Name );
			writer.Write( formKey.InstanceId );
		}

		public override object ReadValueFromStream( IStreamReader<RawValue> reader ) {
			string name = reader.ReadString();
			int instance = reader.ReadInt();
			return FormKey.Create( name, instance );
		}
	}
}
