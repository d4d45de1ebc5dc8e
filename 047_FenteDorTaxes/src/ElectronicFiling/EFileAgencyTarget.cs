using System;
using System.Runtime.InteropServices;

namespace FenteDor.Taxes.ElectronicFiling
{
	/// <summary>
	/// Select e-file agency you wish to transmit to.
	/// 
	/// If the form has options for Federal and one or more State transmission, you can select:
	///		Federal Only;
	///		Federal and State;
	///		State Only;
	///		Or nothing.
	///		
	/// If the form has options for State-Only transmission, only the Federal and State-Only options will be available.
	/// </summary>
	[Serializable, ComVisible(true), Guid("6C2CB4FF-52F6-4d12-8674-9A5709930C72")]
	public enum EFileAgencyTarget
	{
		/// <summary>
		/// First member, so it is the default value of an unset field.
		/// </summary>
		None,

		Federal,

		/// <summary>
		/// Federal return plus the first state included in the federal package.
		/// </summary>
		FederalState, // The FIRST state included in the all federal package.

		FederalStateOnly,

		/// <summary>
		/// States listed here are ones whose returns can be filed without a federal transmission.
		/// </summary>
		StandAloneState, // AK - FL - NV - NH - PR - SD - TN - TX- WA - WY
	}
}
