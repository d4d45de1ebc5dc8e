/*
 * Defines diagnostic steps that report problems as messages on the shared binder context.
 * Per-return steps check estimated entries, binary attachments and e-file status. Binder steps
 * check per-return e-file approval and registration. Two of them also change binder state:
 * CheckEfileEnablement removes returns, and CheckElectronicFilingIdentifer sets the Unregistered
 * status.
 */
using Serilog;
using System;
using System.Collections.Generic;
using System.Globalization;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
    internal class CheckActiveFormEstimatedEntries : ReturnDiagnosticStep
    {
        protected internal CheckActiveFormEstimatedEntries(TaxReturnDiagnosticContext returnContext)
            : base(returnContext)
        {
        }

        protected internal override void InternalPerform()
        {
            // Without the extended interface the step does nothing.
            var extended = BinderMediator as ITaxBinderAdaptorExtended;
            if (extended != null)
            {
                // After this call the step reads ReturnContext.EstimatedEntryErrors to decide
                // which messages to add.
                extended.CheckActiveFormEstimatedEntries(ReturnContext.AgencyId, ReturnContext.EstimatedEntryErrors);
                if (ReturnContext.EstimatedEntryErrors.Count > 0)
                {
                    foreach (IEntryLink entryLink in ReturnContext.EstimatedEntryErrors)
                    {
                        // Only entries on active forms produce messages.
                        if (extended.IsFormActive(entryLink.ModuleName, entryLink.Form.Name))
                        {
                            // The general error appears only when the list has exactly one entry.
                            // With one active entry, two messages are added. With three active
                            // entries, three EstimatedEntryError messages are added and no general
                            // error.
                            if (ReturnContext.EstimatedEntryErrors.Count == 1)
                            {
                                BinderContext.AddMessage(MessageType.Error, "Estimated entries have been configured to disqualify a return from electronic filing.");
                            }
                            // The message text is empty. The agency, form, entry and copy numbers
                            // locate the entry.
                            BinderContext.AddMessage(MessageType.EstimatedEntryError,
                                string.Empty,
                                ReturnContext.AgencyId,
                                entryLink.Form.Name,
                                entryLink.Form.Copy,
                                entryLink.Entry.Name,
                                entryLink.Entry.Copy);
                        }
                    }
                }
            }
        }
    }

    internal class CheckCanIncludeBinaryAttachments : ReturnDiagnosticStep
    {
        /// <summary>
        /// AttachmentLocation is read as form and entry names separated by this colon.
        /// </summary>
        private const string ColonSeparator = ":";
        private const int AttachmentLocationFormNameIndex = 0;
        private const int AttachmentLocationEntryNameIndex = 1;

        private readonly string[] stringSeparators = new string[] { ColonSeparator };

        protected internal CheckCanIncludeBinaryAttachments(TaxReturnDiagnosticContext returnContext)
            : base(returnContext)
        {
        }

        protected internal override void InternalPerform()
        {
            // Both a null list and an empty list add no messages.
            if (ReturnContext.BinaryAttachments == null)
            {
                return;
            }
            // MeF-eligible returns, and NY returns for which IsBusinessState holds, add no
            // messages whatever attachments they have.
            if (ReturnContext.BinaryAttachments.Count <= 0 || (ReturnContext.IsMefEligible ||
                                                               (ReturnContext.AgencyId == "NY" && TaxUtilities.IsBusinessState(ReturnContext))))
            {
                return;
            }
            // Each attachment that reaches this loop adds one Error message.
            foreach (var attachment in ReturnContext.BinaryAttachments)
            {
                var attachmentFormName = GetAttachmentFormName(attachment.AttachmentLocation);
                var attachmentEntryName = GetAttachmentEntryName(attachment.AttachmentLocation);
                // For agency A and location "F:E", the link name becomes "A:F:E".
                var entryLinkName = ReturnContext.AgencyId + ColonSeparator + attachmentFormName + ColonSeparator + attachmentEntryName;
                // Have to use the EntryLink.CreateEntryLink instead of using one of the CheckLink constructors since we don't know if they are hte correct ones.
                var formId = new FormId(attachmentFormName, 1);
                // The form and the entry are both taken as copy 1.
                var entryId = new EntryId(entryLinkName, attachmentEntryName, 1);
                var entryLink = EntryLink.CreateEntryLink(ReturnContext.AgencyId, formId, entryId);

                string message = string.Format(DiagnosticMessages.NoAttachmentsIncluded, attachment.DocumentName, attachmentFormName, attachmentEntryName);

                BinderContext.AddMessage(MessageType.Error, message, "", entryLink.Form.Name, entryLink.Form.Copy, entryLink.Entry.Name, entryLink.Entry.Copy);
            }
        }

        private string GetAttachmentFormName(string attachmentLocation)
        {
            // Splitting "F:E" gives ["F", "E"], so index 0 is the form name.
            return attachmentLocation.Split(stringSeparators, StringSplitOptions.None)[AttachmentLocationFormNameIndex];
        }

        private string GetAttachmentEntryName(string attachmentLocation)
        {
            // A location without a colon splits into one element, so index 1 throws
            // IndexOutOfRangeException.
            return attachmentLocation.Split(stringSeparators, StringSplitOptions.None)[AttachmentLocationEntryNameIndex];
        }
    }

    internal class CheckEfileEnablement : BinderDiagnosticStep
    {
        protected internal CheckEfileEnablement(TaxBinderDiagnosticContext binderContext)
            : base(binderContext)
        {
        }

        protected internal override void InternalPerform()
        {
            // Returns are removed only after the loop, so the indexes used by BinderContext[i]
            // stay stable while iterating.
            var structureChange = new List<TaxReturnDiagnosticContext>();

            // The loop is bounded by the mediator's return count, while the contexts are read from
            // BinderContext by index.
            for (int i = 0; i < BinderContext.BinderMediator.ReturnCount; i++)
            {
                var returnContext = BinderContext[i];
                var efileApprovalStatus = BinderContext.BinderMediator.GetEfileApprovalStatus(returnContext.AgencyId, returnContext.AgencyReturnKind);
                if (efileApprovalStatus == EfileApproval.NotApproved)
                {
                    // ThirdParty returns, and any return in dev mode, stay in the binder even when
                    // not approved.
                    if (returnContext.EFileAgencyTarget != Sollavo.Taxes.ElectronicFiling.EFileAgencyTarget.ThirdParty && !BinderContext.IsDevModeEnabled)
                    {
                        structureChange.Add(returnContext as TaxReturnDiagnosticContext);
                    }

                    // The message does not depend on removal. Bank agencies and paper returns are
                    // removed without a message, unless one of the exceptions above keeps them.
                    if (!(TaxUtilities.IsBankAgency(returnContext as TaxReturnDiagnosticContext)) &&
                        !(returnContext as TaxReturnDiagnosticContext).IsPaper)
                    {
                        BinderContext.AddMessage(MessageType.Error,
                            string.Format(DiagnosticMessages.EfileNotEnabled, returnContext.AgencyTitle));
                    }
                }
            }

            structureChange.ForEach(context =>
            {
                BinderContext.RemoveReturn(context);
            });
        }
    }

    internal class CheckElectronicFilingIdentifer : BinderDiagnosticStep
    {
        protected internal CheckElectronicFilingIdentifer(TaxBinderDiagnosticContext binderContext)
            : base(binderContext)
        {
        }

        protected internal override void InternalPerform()
        {
            // An invalid registration sets Unregistered and adds an error naming the mediator's
            // EFIN. The step changes nothing otherwise.
            if (!BinderContext.BinderMediator.IsRegistrationValid)
            {
                BinderContext.Status = BinderStatus.Unregistered;
                BinderContext.AddMessage(MessageType.Error, string.Format(CultureInfo.CurrentCulture, DiagnosticMessages.UnregisteredReturn, BinderContext.BinderMediator.EFIN));
            }
        }
    }

    internal class CheckElectronicFilingStatus : ReturnDiagnosticStep
    {
        protected internal CheckElectronicFilingStatus(TaxReturnDiagnosticContext returnContext)
            : base(returnContext)
        {
        }

        protected internal CheckElectronicFilingStatus(TaxReturnDiagnosticContext returnContext, Predicate<TaxReturnDiagnosticContext> predicate)
            : base(returnContext, predicate)
        {
        }

        protected internal override void InternalPerform()
        {
            // Only one branch runs. Pending reports an error. An accepted original return reports
            // an error. An accepted amended return, or any other status, is checked further only
            // when it is an extension.
            if (ReturnContext.EFileStatus == EFileStatus.Pending)
            {
                BinderContext.AddMessage(MessageType.Error, string.Format(CultureInfo.CurrentCulture, DiagnosticMessages.PendingReturn, ReturnContext.AgencyTitle));
            }
            else
            {
                if (ReturnContext.EFileStatus == EFileStatus.Accepted && !ReturnContext.IsAmended)
                {
                    BinderContext.AddMessage(MessageType.Error, string.Format(CultureInfo.CurrentCulture, DiagnosticMessages.AcceptedReturn, ReturnContext.AgencyTitle));
                }
                else
                {
                    if (ReturnContext.IsExtension)
                    {
                        CheckExtensionFilingStatus();
                    }
                }
            }
        }

        private void CheckExtensionFilingStatus()
        {
            // The federal return's extension data drives the label, and without the extended
            // interface nothing is reported.
            var taxReturn = ReturnContext.BinderContext.BinderMediator.FederalReturn as ITaxReturnAdaptorExtended;
            if (taxReturn == null)
            {
                return;
            }
            // The label starts as "Federal" and stays so unless a case below changes it.
            var extendedString = "Federal";
            switch (taxReturn.ExtensionType)
            {
                case ExtensionType.ExemptOrg3Month:
                    extendedString += " 990 automatic";
                    // When the three-month extension is accepted, the message wording depends on
                    // whether the extension is accepted too.
                    if (taxReturn.Is990ThreeMonthExtensionAccepted)
                    {
                        BinderContext.AddMessage(MessageType.Error,
                            taxReturn.IsExtensionAccepted
                                ? DiagnosticMessages.Accepted990_Additional
                                : DiagnosticMessages.Accepted990_Automatic);
                    }
                    break;

                case ExtensionType.ExemptOrgAdditional3Month:
                    extendedString += " 990 additional (not automatic)";
                    // An additional extension is reported when the three-month extension is not
                    // yet accepted.
                    if (!taxReturn.Is990ThreeMonthExtensionAccepted)
                    {
                        BinderContext.AddMessage(MessageType.Error, 
                            DiagnosticMessages.PendingOrNotAccepted990_Automatic);
                    }
                    break;

                // For example, "NY" with "NYC" gives "NY city", "MA" with "Default" gives "MA
                // state", and another kind gives the agency and kind joined by a space. A federal
                // agency keeps "Federal".
                default:    //  New York NYC extension && any state extension
                    if (ReturnContext.AgencyId.Equals("NY", StringComparison.OrdinalIgnoreCase) &&
                        ReturnContext.AgencyReturnKind.Equals("NYC", StringComparison.OrdinalIgnoreCase)) 
                    {
                        extendedString = ReturnContext.AgencyId + " city";
                    }
                    else if (!TaxUtilities.IsFederalAgency(ReturnContext.AgencyId, BinderContext.PackageName))
                    {
                        if (ReturnContext.AgencyReturnKind.Equals("Default", StringComparison.OrdinalIgnoreCase))
                        {
                            extendedString = ReturnContext.AgencyId + " state";
                        }
                        else
                        {
                            extendedString = ReturnContext.AgencyId + " " + ReturnContext.AgencyReturnKind;
                        }
                    }
                    break;
            }
            // This test reads this return's own status, while the switch above reads the federal
            // return's extension type, so one call can add both a 990 message and an extension
            // message.
            if (ReturnContext.EFileStatus == EFileStatus.ExtensionAccepted)
            {
                BinderContext.AddMessage(MessageType.Error, string.Format(CultureInfo.CurrentCulture, DiagnosticMessages.AcceptedExtension, extendedString));
            }
            else if (ReturnContext.EFileStatus == EFileStatus.ExtensionPending)
            {
                BinderContext.AddMessage(MessageType.Error, string.Format(CultureInfo.CurrentCulture, DiagnosticMessages.PendingExtension, extendedString));
            }
        }
    }
}
