using System;
using System.Xml.Serialization;

namespace Sollavo.Taxes.BankProducts.WELSAVO.Proxy
{
	/// <remarks/>
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="mtvnCWSvcReq")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="mtvnCWSvcReq", IsNullable=false)]
	public partial class PrcsParms
	{
		/// <summary>
		/// Indicates that test mode is enabled.
		/// </summary>
		private const string TestIndModeEnabled = "Y";

		/// <summary>
		/// Indicates that test mode is disabled.
		/// </summary>
		private const string TestIndModeDisabled = "N";

		/// <summary>
		/// The Connectware vendor ID.
		/// </summary>
		private const string ConnectwareVendorId = "CRD006";

		/// <summary>
		/// This field is static, so every constructor call overwrites the mode for all instances;
		/// TestInd reflects whichever instance was created last.
		/// </summary>
		private static bool isTestMode;

		/// <summary>
		/// Initializes a new instance of the <see cref="PrcsParms"/> class with test mode disabled.
		/// </summary>
		public PrcsParms()
			: this(false)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="PrcsParms"/> class.
		/// </summary>
		/// <param name="testMode">if set to <c>true</c> is the service should be called in test mode.</param>
		public PrcsParms(bool testMode)
		{
			// Creating a PrcsParms with the default constructor resets the shared mode to
			// disabled.
			isTestMode = testMode;
		}

		/// <summary>
		/// Gets the SrcID.
		/// </summary>
		public static string SrcID
		{
			// This value is fixed and does not depend on the mode or on any instance.
			get { return PrcsParms.ConnectwareVendorId; }
		}

		/// <summary>
		/// Gets the TestInd.
		/// </summary>
		public static string TestInd
		{
			get
			{
				// The result is Y when the last constructed instance asked for test mode and N in
				// every other case, including before any instance exists.
				return
					PrcsParms.isTestMode == true
					? PrcsParms.TestIndModeEnabled
					: PrcsParms.TestIndModeDisabled;
			}
		}
	}
}
