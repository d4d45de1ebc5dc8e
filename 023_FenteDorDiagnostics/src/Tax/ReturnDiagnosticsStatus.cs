using System;
using System.Reflection;

namespace FenteDor.Diagnostics.Tax
{
	/// <summary>
	/// This class encapsulates data about the current state of the tax return
	/// based what the diagnostics determine. This is keyed off of the
	/// current module from which the tax return was instantiated.
	/// </summary>
	public class ReturnDiagnosticsStatus : IReturnDiagnosticsStatus
	{
		#region Private Fields

		private string		_moduleName;

		/// <summary>
		/// A new status starts valid and eligible; diagnostics must clear these flags explicitly,
		/// so a return no rule touches still counts as fileable.
		/// </summary>
		private bool		_isValid			= true;
		private bool		_isEFileEligible	= true;

		/// <summary>
		/// Both start at their zero member None until diagnostics assign a target type and status.
		/// </summary>
		private TargetEFileType		_efileType			= TargetEFileType.None;
		private EFileStatusType		_efileStatus		= EFileStatusType.None;

		#endregion

		#region Constructor
		/// <summary>
		/// Create an instance of this class which is keyed to the
		/// specified module name.
		/// </summary>
		/// <param name="moduleName">The module name of this tax return.</param>
		public ReturnDiagnosticsStatus(string moduleName)
		{
			// An empty name is rejected the same as null, so ModuleName is never null or empty
			// once constructed; both cases raise ArgumentNullException.
			if (moduleName == null || moduleName.Length == 0)
				throw new ArgumentNullException("moduleName");
			_moduleName	= moduleName;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Returns the current Module Name.
		/// </summary>
		public string ModuleName
		{
			get { return _moduleName; }
		}

		/// <summary>
		/// Indicates whether the return is eligible for being efiled.
		/// </summary>
		public bool IsEFileEligible
		{
			get { return _isEFileEligible; }
			set { _isEFileEligible = value; }
		}

		/// <summary>
		/// Indicates whether the return is valid according to diagnostics processing.
		/// </summary>
		public bool IsValid
		{
			get { return _isValid; }
			set { _isValid = value; }
		}

		/// <summary>
		/// Indicates the <see cref="TargetEFileType"/> that the return may be
		/// formatted for electronic submission. For example, TargetEFileType.Federal
		/// indicates a Federal-Only return. TargetEFileType.FederalState indicates
		/// a Federal AND State return. TargetEFileType.StandAloneState indicates
		/// a stand-alone state-only return.
		/// </summary>
		public TargetEFileType EFileType
		{
			get { return _efileType; }
			set { _efileType = value; }
		}

		/// <summary>
		/// Indicates the overall status of the return related to electronic submission.
		/// </summary>
		public EFileStatusType EFileStatus
		{
			get { return _efileStatus; }
			set { _efileStatus = value; }
		}
		#endregion

		#region IReturnDiagnosticsStatus Implementation
		/// <summary>
		/// Through the interface the module name is exposed as AgencyId, so the key passed to the
		/// constructor is what COM callers see as the agency.
		/// </summary>
		string IReturnDiagnosticsStatus.AgencyId
		{
			get { return _moduleName; }
		}
		/// <summary>
		/// The interface view is read-only; changing validity or target type requires the class
		/// itself, not IReturnDiagnosticsStatus.
		/// </summary>
		bool IReturnDiagnosticsStatus.IsValid
		{
			get { return _isValid; }
		}
		TargetEFileType IReturnDiagnosticsStatus.EFileType
		{
			get { return _efileType; }
		}
		#endregion
	}
}
