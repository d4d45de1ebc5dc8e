using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.Transmission.TransmissionPackage.ParamInterfaces;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems.CommonLib
{
	/// <summary>
	/// Encapsulates all the disclosures for a single PackageItem.
	/// </summary>
	[Guid("51CBE3FD-71CA-4926-8A3C-03FAB0563F08")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class Disclosures
    {
	    /// <summary>
	    /// The flags field is the only state the getters and ToBitFlags read.
	    /// </summary>
	    private DisclosureFlags _disclosureFlags;

	    /// <summary>
	    /// These booleans are written by the setters but never read; the getters use the flags
	    /// field instead.
	    /// </summary>
	    private bool _bankAccepted;
	    private bool _auditShieldAccepted;
	    private bool _feeCollectAccepted;
	    private bool _regionalOfficeAccepted;
	    
	    /// <summary>
	    /// Gets or sets a value indicating whether [bank accepted].
	    /// </summary>
	    /// <value><c>true</c> if [bank accepted]; otherwise, <c>false</c>.</value>
	    public bool BankAccepted 
		{
            
            // A flag counts as accepted only when all of its bits are set in the flags field.
            get { return (_disclosureFlags & DisclosureFlags.Bank) == DisclosureFlags.Bank; }
		    set
		    {
                // The flags field must be updated here, because the getter reads only that field.
                SetDisclosureFlag(DisclosureFlags.Bank, value);
                _bankAccepted = value;

		    }
		}

	    /// <summary>
	    /// Gets or sets a value indicating whether [audit shield accepted].
	    /// </summary>
	    /// <value>
		/// <c>true</c> if [audit shield accepted]; otherwise, <c>false</c>.
		/// </value>
	    public bool AuditShieldAccepted 
		{
            get { return (_disclosureFlags & DisclosureFlags.AuditShield) == DisclosureFlags.AuditShield; }
            set
			{
                SetDisclosureFlag(DisclosureFlags.AuditShield, value);
                _auditShieldAccepted = value;
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether [fee collect accepted].
        /// </summary>
        /// <value>
        /// <c>true</c> if [fee collect accepted]; otherwise, <c>false</c>.
        /// </value>
        public bool FeeCollectAccepted
		{
            get { return (_disclosureFlags & DisclosureFlags.FeeCollect) == DisclosureFlags.FeeCollect; }
            set
            {
                SetDisclosureFlag(DisclosureFlags.FeeCollect, value);
                _feeCollectAccepted = value;
            }
        }

	    /// <summary>
	    /// Gets or sets a value indicating whether [regional office accepted].
	    /// </summary>
	    /// <value>
		/// <c>true</c> if [regional office accepted]; otherwise, <c>false</c>.
		/// </value>
	    public bool RegionalOfficeAccepted 
		{
            get { return (_disclosureFlags & DisclosureFlags.RegionalOffice) == DisclosureFlags.RegionalOffice; }
            set
            {
                SetDisclosureFlag(DisclosureFlags.RegionalOffice, value);
                _regionalOfficeAccepted = value;
            }
		}

	    /// <summary>
        /// Default instance of Disclosures. All fields are false.
        /// </summary>
        public Disclosures()
        {
        }

        /// <summary>
		/// Constructor that initializes the Diclosure object with the values given.
		/// </summary>
		/// <param name="disclosureFlags"></param>
		public Disclosures(DisclosureFlags disclosureFlags)
		{
		    // The value is stored as given, so bits beyond the four named flags are kept and come
		    // back from ToBitFlags.
		    _disclosureFlags = disclosureFlags;
		}

        /// <summary>
        /// Constructor which populates each disclosure.
        /// </summary>
        /// <param name="bank">if set to <c>true</c> bank is accepted.</param>
        /// <param name="auditShield">if set to <c>true</c> audit shield is accepted.</param>
        /// <param name="feeCollect">if set to <c>true</c> fee collect is accepted.</param>
        /// <param name="regionalOffice">if set to <c>true</c> regional office is accepted.</param>
        public Disclosures(bool bank, bool auditShield, bool feeCollect, bool regionalOffice)
        {
            BankAccepted = bank;
            AuditShieldAccepted = auditShield;
            FeeCollectAccepted = feeCollect;
            RegionalOfficeAccepted = regionalOffice;
        }

        /// <summary>
        /// This sets or clears a single flag and leaves every other bit as it was.
        /// </summary>
        private void SetDisclosureFlag(DisclosureFlags disclosureFlagToSet,
                                       bool setFlag)
        {
            if (setFlag)
            {
                _disclosureFlags |= disclosureFlagToSet;
            }
            else
            {
                // XOR would set a flag that is not already present, so it is applied only when the
                // flag is set.
                if ((_disclosureFlags & disclosureFlagToSet) == disclosureFlagToSet)
                {
                    _disclosureFlags ^= disclosureFlagToSet;
                }
            }
        }

        /// <summary>
        /// Populates the disclosure fields.
        /// </summary>
        /// <param name="disclosures">The disclosure flags.</param>
        public void SetDisclosures(DisclosureFlags disclosures)
        {
            // Only the four named flags are read from the argument, and each one is set or cleared
            // explicitly.
            SetDisclosures(
                (disclosures & DisclosureFlags.Bank) == DisclosureFlags.Bank,
                (disclosures & DisclosureFlags.AuditShield) == DisclosureFlags.AuditShield,
                (disclosures & DisclosureFlags.FeeCollect) == DisclosureFlags.FeeCollect,
                (disclosures & DisclosureFlags.RegionalOffice) == DisclosureFlags.RegionalOffice);
        }

        /// <summary>
        /// Populates the disclosure fields.
        /// </summary>
        /// <param name="disclosures">The disclosures.</param>
        public void SetDisclosures(IDisclosures disclosures)
        {
            SetDisclosures(disclosures.BankAccepted, disclosures.AuditShieldAccepted,
                           disclosures.FeeCollectAccepted, disclosures.RegionalOfficeAccepted);
        }

        /// <summary>
        /// Populates the disclosure fields.
        /// </summary>
        /// <param name="diclosureFlags">The disclosure flags.</param>
        [Obsolete(
            "Use SetDisclosures(DisclosureFlags disclosures) with .NET languages.  This routine is for COM compatibility"
            )]
        public void SetDisclosures(int diclosureFlags)
        {
            int disclosuresToSet;
            // For values of 100 and over, only the last two decimal digits are kept; 105 becomes 5,
            // and 100 becomes 0.
            if (diclosureFlags >= 100)
            {
                disclosuresToSet = diclosureFlags % 100;
            }
            else
            {
                disclosuresToSet = diclosureFlags;
            }
            // The int is cast straight to the enum, so any bits left after the reduction reach the
            // flag checks.
            SetDisclosures((DisclosureFlags) disclosuresToSet);
        }

        /// <summary>
        /// Populates the disclosure fields.
        /// </summary>
        /// <param name="bank">if set to <c>true</c> [bank].</param>
        /// <param name="auditShield">if set to <c>true</c> [audit shield].</param>
        /// <param name="fee">if set to <c>true</c> [fee].</param>
        /// <param name="regionalOfficeAccepted">if set to <c>true</c> [regional office accepted].</param>
        protected void SetDisclosures(bool bank, bool auditShield, bool fee, bool regionalOfficeAccepted)
        {
            BankAccepted = bank;
            AuditShieldAccepted = auditShield;
            FeeCollectAccepted = fee;
            RegionalOfficeAccepted = regionalOfficeAccepted;
        }

        /// <summary>
        /// Convert the Disclosure to bit field enumeration.
        /// </summary>
        /// <returns></returns>
        public DisclosureFlags ToBitFlags()
        {
            return _disclosureFlags;
        }
    }
}
