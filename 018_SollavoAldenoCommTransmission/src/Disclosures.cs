/*
 * Records which of four disclosures (Bank, AuditShield, FeeCollect, RegionalOffice) were accepted,
 * as bits in one DisclosureFlags value. Each bool property reads its bit and sets or clears it
 * through SetDisclosureFlag. The public SetDisclosures overloads take a flags value, an
 * IDisclosures or an old COM integer, and all of them end in the protected four-bool overload.
 * ToBitFlags returns the combined bits.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.Comm.Transmission
{
    [Guid("51CBE3FD-71CA-4926-8A3C-03FAB0563F08")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class Disclosures
    {
        /// <summary>
        /// The bits the property getters read and ToBitFlags returns.
        /// </summary>
        private DisclosureFlags _disclosureFlags;
        /// <summary>
        /// Each setter writes this field and its matching flag, but the getters read only
        /// _disclosureFlags.
        /// </summary>
        private bool _bankAccepted;
        private bool _auditShieldAccepted;
        private bool _feeCollectAccepted;
        private bool _regionalOfficeAccepted;

        public bool BankAccepted
        {
            get { return ((this._disclosureFlags & DisclosureFlags.Bank) == DisclosureFlags.Bank); }
            set
            {
                this.SetDisclosureFlag(DisclosureFlags.Bank, value);
                this._bankAccepted = value;
            }
        }

        public bool AuditShieldAccepted
        {
            get { return ((this._disclosureFlags & DisclosureFlags.AuditShield) == DisclosureFlags.AuditShield); }
            set
            {
                this.SetDisclosureFlag(DisclosureFlags.AuditShield, value);
                this._auditShieldAccepted = value;
            }
        }

        public bool FeeCollectAccepted
        {
            get { return ((this._disclosureFlags & DisclosureFlags.FeeCollect) == DisclosureFlags.FeeCollect); }
            set
            {
                this.SetDisclosureFlag(DisclosureFlags.FeeCollect, value); this._feeCollectAccepted = value;
            }
        }

        public bool RegionalOfficeAccepted
        {
            get { return ((this._disclosureFlags & DisclosureFlags.RegionalOffice) == DisclosureFlags.RegionalOffice); }
            set
            {
                this.SetDisclosureFlag(DisclosureFlags.RegionalOffice, value);
                this._regionalOfficeAccepted = value;
            }
        }

        public Disclosures()
        {
        }

        /// <summary>
        /// Stores the value as given, including any bits outside the four named flags, whereas
        /// SetDisclosures(DisclosureFlags) keeps only those four.
        /// </summary>
        public Disclosures(DisclosureFlags disclosureFlags)
        {
            this._disclosureFlags = disclosureFlags;
        }

        public Disclosures(bool bank, bool auditShield, bool feeCollect, bool regionalOffice)
        {
            this.BankAccepted = bank;
            this.AuditShieldAccepted = auditShield;
            this.FeeCollectAccepted = feeCollect;
            this.RegionalOfficeAccepted = regionalOffice;
        }

        /// <summary>
        /// Clearing first checks that the bit is set, because XOR toggles: if Bank were already
        /// clear, XOR with Bank would set it rather than leave it clear. With the check, clearing
        /// an unset flag does nothing.
        /// </summary>
        private void SetDisclosureFlag(DisclosureFlags disclosureFlagToSet, bool setFlag)
        {
            if (setFlag)
            {
                this._disclosureFlags |= disclosureFlagToSet;
            }
            else
            {
                if ((this._disclosureFlags & disclosureFlagToSet) == disclosureFlagToSet)
                {
                    this._disclosureFlags ^= disclosureFlagToSet;
                }
            }
        }

        /// <summary>
        /// Splits the value into four bools, so any other bits in the argument are dropped. Bits
        /// already in _disclosureFlags beyond the four are left alone.
        /// </summary>
        public void SetDisclosures(DisclosureFlags disclosures)
        {
            this.SetDisclosures(
                (disclosures & DisclosureFlags.Bank) == DisclosureFlags.Bank,
                (disclosures & DisclosureFlags.AuditShield) == DisclosureFlags.AuditShield,
                (disclosures & DisclosureFlags.FeeCollect) == DisclosureFlags.FeeCollect,
                (disclosures & DisclosureFlags.RegionalOffice) == DisclosureFlags.RegionalOffice);
        }

        /// <summary>
        /// Copies the four accepted values from any IDisclosures implementation.
        /// </summary>
        public void SetDisclosures(IDisclosures disclosures)
        {
            this.SetDisclosures(disclosures.BankAccepted,
                disclosures.AuditShieldAccepted,
                disclosures.FeeCollectAccepted,
                disclosures.RegionalOfficeAccepted);
        }


        /// <summary>
        /// COM entry point. Values of 100 and above keep only the remainder, so 112 becomes 12,
        /// and exactly 100 becomes 0.
        /// </summary>
        [Obsolete("Use SetDisclosures(DisclosureFlags disclosures) with .NET languages.  This routine is for COM compatibility")]
        public void SetDisclosures(int diclosureFlags)
        {
            // Values below 100, including negative ones, are cast to DisclosureFlags unchanged.
            int disclosureFlagsDecoded;

            //values of 100 and above are old codes; the flags are the remainder modulo 100
            if (diclosureFlags >= 100)
            {
                disclosureFlagsDecoded = diclosureFlags % 100;
            }
            else //if we do not need to decode assign it back to the source
            {
                disclosureFlagsDecoded = diclosureFlags;
            }

            this.SetDisclosures((DisclosureFlags)disclosureFlagsDecoded);
        }

        /// <summary>
        /// Assigns through the properties so that each value goes through SetDisclosureFlag.
        /// </summary>
        protected void SetDisclosures(bool bank, bool auditShield, bool fee, bool regionalOfficeAccepted)
        {
            this.BankAccepted = bank;
            this.AuditShieldAccepted = auditShield;
            this.FeeCollectAccepted = fee;
            this.RegionalOfficeAccepted = regionalOfficeAccepted;
        }

        public DisclosureFlags ToBitFlags()
        {
            return this._disclosureFlags;
        }

    }
}
