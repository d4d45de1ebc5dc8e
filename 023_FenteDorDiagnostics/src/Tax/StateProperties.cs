/*
 * Mutable set of per-agency e-file settings: an agency id, a target e-file type and five allow
 * flags. A new instance has a null agency id, all five flags false and the target at its type
 * default. Nothing here reads the settings.
 */
using FenteDor.Taxes.ElectronicFiling;

namespace FenteDor.Diagnostics.Tax
{
	public class StateProperties
	{
		private string                 _agencyId                 = null;
		/// <summary>
		/// This has no initializer, so it keeps its type's default value until set.
		/// </summary>
		private EFileAgencyTarget      _targetEFileType;
		private bool                   _stateOnlyAllow           = false;
		private bool                   _rejectAllow              = false;
		private bool                   _nonResidentAllow         = false;
		private bool                   _partYearResAllow         = false;
		private bool                   _stateOnlyNonResidentAllow = false;

		public string AgencyId
		{
			get { return _agencyId; }
			set { _agencyId = value; }
		}

		public EFileAgencyTarget EFileAgencyTarget
		{
			get { return _targetEFileType; }
			set { _targetEFileType = value; }
		}

		/// <summary>
		/// Each flag starts false, so nothing is allowed until a caller sets it.
		/// </summary>
		public bool StateOnlyAllow
		{
			get { return _stateOnlyAllow; }
			set { _stateOnlyAllow = value; }
		}

		public bool RejectAllow
		{
			get { return _rejectAllow; }
			set { _rejectAllow = value; }
		}

		public bool NonResidentAllow
		{
			get { return _nonResidentAllow; }
			set { _nonResidentAllow = value; }
		}

		public bool PartYearResAllow
		{
			get { return _partYearResAllow; }
			set { _partYearResAllow = value; }
		}

		public bool StateOnlyNonResidentAllow
		{
			get { return _stateOnlyNonResidentAllow; }
			set { _stateOnlyNonResidentAllow = value; }
		}
	}
}
