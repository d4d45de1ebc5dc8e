/*
 * Declares the shared axis instances used to build and match uniform ids for formsets, forms, form
 * masters, sheets, cells, names, metadata, views and presentations. Each axis gets a numeric id,
 * an axis name and, in most cases, a key name. The ids are also used elsewhere: the Current axes
 * match other segments by comparing these numbers directly (20 against 11 and 17, 19 against 10,
 * 21 against 12). Changing a number here without changing those checks breaks the matches.
 */
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Structure.Forms.Common {
	public static class FormsetUniformIdAxis {
		// Support elements - double as an UniformIdElement and UniformIdAxis
		public static readonly UniformIdAxis Formset = new UniformIdAxisString( 10, "Formset", "Id" );
		public static readonly UniformIdAxis FormInstance = new UniformIdAxisFormKey( 11, "Form", "FormKey" );
		public static readonly UniformIdAxis FormMaster = new UniformIdAxisFormMaster( 17, "Master", "MasterId" );
		public static readonly UniformIdAxis Sheet = new UniformIdAxisString( 12, "Sheet", "Name" );
		public static readonly UniformIdAxis MatrixCell = new UniformIdAxisMatrixPos( 13, "MatrixCell", "Position" );
		public static readonly UniformIdAxis LocalName = new UniformIdAxisString( 14, "LocalName", "Name" );
		public static readonly UniformIdAxis GlobalName = new UniformIdAxisString( 15, "GlobalName", "Name" );
		public static readonly UniformIdAxis Metadata = new UniformIdAxisString( 16, "Metadata", "Name" );
		public static readonly UniformIdAxis NamedCell = new UniformIdAxisString( 18, "NamedCell", "Name" );
		/// <summary>
		/// The three Current axes take no key name and derive from the relative axis base, unlike
		/// the absolute axes around them.
		/// </summary>
		public static readonly UniformIdAxis CurrentSheet = new UniformIdAxisCurrentSheet( 21, "CurrentSheet" );
		public static readonly UniformIdAxis CurrentForm = new UniformIdAxisCurrentForm( 20, "CurrentForm" );
		public static readonly UniformIdAxis CurrentFormset = new UniformIdAxisCurrentFormset( 19, "CurrentFormset" );

		// Views
		public static readonly UniformIdAxis FormsetView = new UniformIdAxisGuid( 22, "FormsetView", "Id" );
		/// <summary>
		/// FormView reuses the FormKey value type of FormInstance but has its own id 23, so its
		/// hashes differ from FormInstance hashes for equal keys.
		/// </summary>
		public static readonly UniformIdAxis FormView = new UniformIdAxisFormKey( 23, "FormView", "FormKey" );
		public static readonly UniformIdAxis SheetView = new UniformIdAxisGuid( 24, "SheetView", "ViewId" );
		public static readonly UniformIdAxis SheetViewInstance = new UniformIdAxisGuid( 25, "SheetViewInstance", "InstanceId" );
		public static readonly UniformIdAxis ElementView = new UniformIdAxisViewPosId( 26, "ElementView", "ViewId" );
		public static readonly UniformIdAxis PositionedCell = new UniformIdAxisRectDimension( 27, "PositionedCell", "Position" );

		// Formset presentation
		public static readonly UniformIdAxis FormPresentation = new UniformIdAxisString( 28, "FormPresentation", "Name" );
	}
}
