using System;
using System.Runtime.InteropServices;
using Sollavo.Aldeno.Core.DataModel;
using WebServiceComms;

namespace Sollavo.Aldeno.Comm.Transmission
{
	/// <summary>
	/// COM-visible bundle of return items; built for sending through the internal constructor, or
	/// filled from a manifest and archive through SetDataManifest.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual),Guid("d250f670-8f1e-4444-8bbc-e817fdda385b")]
	public class ReturnBundle
	{
		private string taxpayerTin;
		private string clientReturnId;
		private string taxYear;
		private PackageItemList returnBundleItems = new PackageItemList();
		private ProcessingDirective processingDirective = ProcessingDirective.Live;
		private FilingStatus filingStatus = FilingStatus.Unknown;
		private PackageDisclosures _disclosures = new PackageDisclosures();
		/// <summary>
		/// Used when a bundle is read back; SetDataManifest then fills every field, so no TIN check
		/// runs on that path.
		/// </summary>
		internal ReturnBundle(){}

		internal ReturnBundle(string taxpayerTin, string clientReturnName, string clientReturnId, string taxYear)
		{
			// Only the TIN is checked: it must be exactly nine digits, so "12-3456789" or an
			// eight-digit value throws before any field is set.
			ValidateParams(taxpayerTin, clientReturnName, clientReturnId, taxYear);
			this.taxpayerTin = taxpayerTin;
			this.ClientReturnName = clientReturnName;
			this.clientReturnId = clientReturnId;
			this.taxYear = taxYear;
		}
		/// <summary>
		/// Numbers each item's archive file from one shared counter, so names stay unique across
		/// all bundles that pass the same count; item order decides which number each gets.
		/// </summary>
		internal void AssignFileNames(ref int count)
		{
			foreach (PackageItem item in returnBundleItems)
			{
				item.SetFilename(ref count);
			}
		}

		/// <summary>
		/// A read-only collection that contains all the Return Submission items that comprise this Bundle.
		/// </summary>
		public ReadOnlyCollectionEx<PackageItem> ReturnBundleItems
		{
			// Wraps the live list on each call, so items added later still show through an earlier
			// wrapper.
			get{return new ReadOnlyCollectionEx<PackageItem>(returnBundleItems);}
		}

		/// <summary>
		/// Gets a subset of the ReturnBundleItems collection, the subset matching the desired type
		/// </summary>
		/// <typeparam name="J">The type of the item to look for</typeparam>
		/// <returns>A subset of the ReturnBundleItems collection, the subset matching the desired type</returns>
		[Obsolete("Use the ReadOnlyCollectionEx.GetAllItemsOfType instead")]
		public ReadOnlyCollectionEx<PackageItem> ReturnBundleItemsByType<J>()
		{
			// Matches subclasses of J too, since the test is "is J".
			return new ReadOnlyCollectionEx<PackageItem> (returnBundleItems.FindAll(delegate(PackageItem item) {return item is J;}));
		}

		/// <summary>
		/// This is the taxpayer ID for an individual or business.
		/// </summary>
		public string TaxpayerTin
		{
			get{return taxpayerTin;}
		}

		/// <summary>
		/// Obsolete
		/// </summary>
		[Obsolete]
		public string TaxpayerName
		{
			// Never set in this class, so it stays null.
			get;
			private set;
		}

		/// <summary>
		/// This is a user-defined ID for this bundle.  This ID can be used to relate the Bundle information to the client's
		/// return, simplifying the check of Bundle error information.
		/// </summary>
		public string ClientReturnId
		{
			get{return clientReturnId;}
		}

		/// <summary>
		/// A user-defined descriptive string
		/// </summary>
		public string ClientReturnName
		{
			get;
			set;
		}

		/// <summary>
		/// The identifier specifying where the return package should be processed.  
		/// </summary>
		public ProcessingDirective ProcessingDirective
		{
			get { return processingDirective; }
			set { processingDirective = value; }
		}

		// For COM compatibility
		[Obsolete("Use for COM compatibility, otherwise use ProcessingDirective property")]
		public void SetProcessingDirective(string procDir)
		{
			// Any string that parses to ProcessingDirective.Null is refused, so a COM caller can't
			// clear the directive this way.
			ProcessingDirective parsedProcDir = ProcessingDirective.ParseName(procDir);
			if (parsedProcDir == ProcessingDirective.Null)
			{
				throw new ArgumentException(string.Format("Invalid processing directive string ({0}).", procDir));
			}
			this.ProcessingDirective = parsedProcDir;
		}

		/// <summary>
		/// The Tax Year associated with the return.
		/// </summary>
		public string TaxYear
		{
			get { return taxYear; }
		}

		/// <summary>
		/// The filing status
		/// </summary>
		public FilingStatus FilingStatus
		{
			get { return filingStatus; }
			set { filingStatus = value; }
		}

		/// <summary>
		/// An object containing information related to disclosures for this transmission.  Section 7216 and Section 7525 Disclosures.
		/// </summary>
		public PackageDisclosures Disclosures
		{
			get { return _disclosures; }
			set { _disclosures = value; }
		}

		/// <summary>
		/// Only the first DBUpdate, return export and JFile item reach the manifest; extra items of
		/// those types are left out of it, while every e-file item is listed.
		/// </summary>
		internal WebServiceComms.TransmissionManifestReturnBundle ToBundleManifest()
		{
			WebServiceComms.TransmissionManifestReturnBundle bundleManifest = 
				new WebServiceComms.TransmissionManifestReturnBundle();
			PopulateBundleManifest(bundleManifest);
			// Call AssignFileNames first, since each manifest entry carries the item's archive
			// file name.
			bundleManifest.DBUpdate = returnBundleItems.GetFirstBundleItemManifest<TransmissionManifestReturnBundleDBUpdate, DBUpdateItem>();
			bundleManifest.EFile = returnBundleItems.GetAllBundleItemManifests<TransmissionManifestReturnBundleEFile, EfileItem>();
			bundleManifest.ReturnExport = returnBundleItems.GetFirstBundleItemManifest<TransmissionManifestReturnBundleReturnExport, TaxReturnItem>();
			bundleManifest.JFile = returnBundleItems.GetFirstBundleItemManifest<TransmissionManifestReturnBundleJFile, JFileItem>();

			// Throws if Disclosures was set to null.
			bundleManifest.DisclosureFlags = Disclosures.ToReturnBundleItemManifest();
			return bundleManifest;
		}

		internal void BuildArchive(IArchiveBuilderWrapper archive)
		{
			returnBundleItems.BuildArchive(archive);
		}
		/// <summary>
		/// ProcessingDirectiveSpecified is always true, so the directive is always written, Live
		/// unless changed.
		/// </summary>
		private void PopulateBundleManifest(TransmissionManifestReturnBundle bundleManifest)
		{
			bundleManifest.ClientReturnId = ClientReturnId;
			bundleManifest.ClientReturnName = ClientReturnName;
			bundleManifest.FilingStatus = FilingStatus.AldenoName;
			bundleManifest.ProcessingDirective = ProcessingDirective.AldenoType;
			bundleManifest.ProcessingDirectiveSpecified = true;
			bundleManifest.TaxYear = TaxYear;
			bundleManifest.TIN = TaxpayerTin;
		}
		/// <summary>
		/// Rebuilds this bundle from a manifest; items are appended to any already held, and the
		/// same instance is returned for chaining.
		/// </summary>
		internal ReturnBundle SetDataManifest(TransmissionManifestReturnBundle manifestBundle, IArchiveExtractorWrapper archive)
		{
			SetPrivateFields(manifestBundle);
			CreateBundleItems(manifestBundle, archive);
			// Disclosure flags are read last, after all items exist.
			Disclosures.SetDisclosures(manifestBundle.DisclosureFlags);
			return this;
		}
		private void CreateBundleItems(TransmissionManifestReturnBundle manifestBundle, IArchiveExtractorWrapper archive)
		{
			if (manifestBundle.DBUpdate != null)
			{
				// The archive name from the manifest is copied onto the new item so a later
				// rebuild can write it back under the same name.
				AddDBUpdateItem(
						(IInAdaptor)archive.GetByteArrayIn(manifestBundle.DBUpdate.ArchiveFilename)).
						ArchiveFilename = manifestBundle.DBUpdate.ArchiveFilename;
			}
			if (manifestBundle.EFile != null)
			{
				AddEFileItems(manifestBundle.EFile, archive);
			}
			if (manifestBundle.JFile != null)
			{
				AddJFileItem(
						(IInAdaptor)archive.GetByteArrayIn(manifestBundle.JFile.ArchiveFilename)).
						ArchiveFilename = manifestBundle.JFile.ArchiveFilename;
			}
			if (manifestBundle.ReturnExport!= null)
			{
				// A missing Filename in the manifest throws here, as AddTaxReturnItem rejects null
				// or empty names.
				AddTaxReturnItem(manifestBundle.ReturnExport.Filename, 
						(IInAdaptor)archive.GetByteArrayIn(manifestBundle.ReturnExport.ArchiveFilename)).
						ArchiveFilename = manifestBundle.ReturnExport.ArchiveFilename;
			}
		}
		private void SetPrivateFields(TransmissionManifestReturnBundle manifestBundle)
		{
			clientReturnId = manifestBundle.ClientReturnId;
			ClientReturnName = manifestBundle.ClientReturnName;
			// A null status leaves the current value, Unknown on a fresh bundle.
			if (manifestBundle.FilingStatus != null)
			{
				filingStatus = FilingStatus.ParseAldenoName(manifestBundle.FilingStatus);
			}
			// Without the Specified flag the directive keeps its current value, Live on a fresh
			// bundle.
			if (manifestBundle.ProcessingDirectiveSpecified)
			{
				processingDirective = ProcessingDirective.ParseAldenoType(manifestBundle.ProcessingDirective);
			}
			// The TIN is taken as given here; the nine-digit check is not applied when reading
			// back.
			taxpayerTin = manifestBundle.TIN;
			taxYear = manifestBundle.TaxYear;
		}
		#region Methods to add items to ReturnBundle
		/// <summary>
		///The DBUpdate item is used to submit information to help maintain the return processing system.
		///This item may be submitted on its own or as part of a transmission.  Each Return Bundle may 
		///contain only one DBUpdate entity.
		/// </summary>
		public DBUpdateItem AddDBUpdateItem(IPackageItemParams dBUpdateParams)
		{
			return AddDBUpdateItem(dBUpdateParams.ItemData);
		}
		/// <summary>
		///The DBUpdate item is used to submit information to help maintain the return processing system.
		///This item may be submitted on its own or as part of a transmission.  Each Return Bundle may 
		///contain only one DBUpdate entity.
		/// </summary>
		public DBUpdateItem AddDBUpdateItem(IInAdaptor data)
		{
			DBUpdateItem item = new DBUpdateItem(data);
			// Nothing here stops a second DBUpdate item; only the first one is written to the
			// manifest.
			returnBundleItems.Add(item);
			return item;
		}

		/// <summary>
		/// The filename argument is not used.
		/// </summary>
		internal void AddDBUpdate(string filename, IInAdaptor data)
		{
			DBUpdateItem item = new DBUpdateItem(data);
			returnBundleItems.Add(item);
		}

		internal void AddEFileItems(TransmissionManifestReturnBundleEFile[] manifest, IArchiveExtractorWrapper archive)
		{
			EfileItem ei;
			foreach (TransmissionManifestReturnBundleEFile efile in manifest)
			{
				// A constructor never returns null, so this check always passes.
				ei = new EfileItem(efile, archive);
				if (ei != null)
				{
					// Attachments, bank app and Instant RAL app are attached to the e-file before
					// it joins the bundle.
					if (efile.Attachment != null)
					{
						foreach (TransmissionManifestReturnBundleEFileAttachment attach in efile.Attachment)
						{
							ei.AddAttachmentItem(attach, archive);
						}
					}

					if (efile.BankApp != null)
					{
						ei.AddBankAppItem(efile.BankApp, archive);
					}

					if (efile.IRALApp != null)
					{
						ei.AddInstantRalAppItem(efile.IRALApp, archive);
					}
					returnBundleItems.Add(ei);
				}
			}
		}

		/// <summary>
		///The E-file item is used to submit a return for processing.  The item may be submitted on its own
		///or as part of a Return Transmission.  A Return Transmission may contain multiple E-file items.
		/// </summary>
		public EfileItem AddEfileItem(IEfileParams efileParams)
		{
			// PeriodId is cast straight to Period without a range check.
			return AddEfileItem(Jurisdiction.ParseAldenoType(efileParams.Jurisdiction),
					ServiceCenter.ParseIrsProcessingSite(efileParams.IrsServiceCenterId),
					AldenoReturnType.ParseId(efileParams.AldenoReturnTypeId),
					(Period)efileParams.PeriodId,
					efileParams.ItemData, efileParams.SubmissionId);
		}
		/// <summary>
		///The E-file item is used to submit a return for processing.  The item may be submitted on its own
		///or as part of a Return Transmission.  A Return Transmission may contain multiple E-file items.
		/// </summary>
		public EfileItem AddEfileItem(Jurisdiction jurisdiction, ServiceCenter serviceCenter, 
				AldenoReturnType returnType, Period period, IInAdaptor itemData, string SubmissionID)
		{
			EfileItem item = new EfileItem(jurisdiction, serviceCenter, 
					returnType, period, itemData, SubmissionID);
			returnBundleItems.Add(item);
			return item;
		}

		/// <summary>
		///The JFile item is used to submit a tar gzip compressed J-File for processing.  The item may be
		///submitted on its own or as part of a Return Transmission. 
		/// </summary>
		public JFileItem AddJFileItem(IPackageItemParams jFileParams)
		{
			return AddJFileItem(jFileParams.ItemData);
		}
		/// <summary>
		///The JFile item is used to submit a tar gzip compressed J-File for processing.  The item may be
		///submitted on its own or as part of a Return Transmission. 
		/// </summary>
		public JFileItem AddJFileItem(IInAdaptor data)
		{
			JFileItem item = new JFileItem(data);
			returnBundleItems.Add(item);
			return item;
		}

		/// <summary>
		///The return export item is used to submit a return to be stored in our document management system.  The item may be
		///submitted on its own or as part of a Return Transmission. 
		/// </summary>
		public TaxReturnItem AddTaxReturnItem(string returnExportFilename,
				IPackageItemParams returnParams)
		{
			return AddTaxReturnItem(returnExportFilename, returnParams.ItemData);
		}
		/// <summary>
		///The return export item is used to submit a return to be stored in our document management system.  The item may be
		///submitted on its own or as part of a Return Transmission. 
		/// </summary>
		public TaxReturnItem AddTaxReturnItem(string returnExportFilename, IInAdaptor data)
		{
			// The item is built before the name check, so its constructor runs even when the name
			// is rejected.
			TaxReturnItem item = new TaxReturnItem(data);
			if (string.IsNullOrEmpty(returnExportFilename))
			{
				throw new ArgumentException("returnExportFilename cannot be null or empty.", "returnExportFilename");
			}
			item.ReturnExportFilename = returnExportFilename;

			returnBundleItems.Add(item);
			return item;
		}
		#endregion

		/// <summary>
		/// Only taxpayerTin is checked; a null TIN makes Regex.IsMatch throw ArgumentNullException.
		/// </summary>
		private void ValidateParams(string taxpayerTin, string taxpayerName, string clientReturnId, string taxYear)
		{
			if (!System.Text.RegularExpressions.Regex.IsMatch(taxpayerTin, @"^\d{9}$"))
			{
				throw new ArgumentException("Taxpayer TIN must be 9 numeric characters");
			}
		}
	}
}
