/*
 * Three relative axes that stand for the current form, formset and sheet. Each one ignores its own
 * value and matches on the other segment's axis id alone. The form axis accepts 11 and 17
 * (FormInstance, FormMaster), the formset axis accepts 10 (Formset), and the sheet axis accepts 12
 * (Sheet). A match sets shortCircuit to true; otherwise the method returns false and leaves
 * shortCircuit unchanged.
 */
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Structure.Forms.Common {
	public class UniformIdAxisCurrentForm : UniformIdAxisRelative {

		public UniformIdAxisCurrentForm( int id, string axisName )
			: base( id, axisName ) {
		}

		public override bool Matches( object thisAxisValue, IUniformIdSegment otherSegment, ref bool shortCircuit ) {
			int otherAxisId = otherSegment.Axis.AxisId;
			if ( otherAxisId == 11 || otherAxisId == 17 ) {
				shortCircuit = true;
				return true;
			}

			return false;
		}
	}


	public class UniformIdAxisCurrentFormset : UniformIdAxisRelative {

		public UniformIdAxisCurrentFormset( int id, string axisName )
			: base( id, axisName ) {
		}

		public override bool Matches( object thisAxisValue, IUniformIdSegment otherSegment, ref bool shortCircuit ) {
			int otherAxisId = otherSegment.Axis.AxisId;
			if ( otherAxisId == 10 ) {
				shortCircuit = true;
				return true;
			}

			return false;
		}
	}


	public class UniformIdAxisCurrentSheet : UniformIdAxisRelative {

		public UniformIdAxisCurrentSheet( int id, string axisName )
			: base( id, axisName ) {
		}

		public override bool Matches( object thisAxisValue, IUniformIdSegment otherSegment, ref bool shortCircuit ) {
			int otherAxisId = otherSegment.Axis.AxisId;
			if ( otherAxisId == 12 ) {
				shortCircuit = true;
				return true;
			}

			return false;
		}
	}
}
