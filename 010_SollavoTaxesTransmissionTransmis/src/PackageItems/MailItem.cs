/*
 * Holds a mail item's data together with the EFINs it is addressed to, built either from an
 * adaptor or from a manifest entry plus an archive, and turns it back into a manifest entry.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Sollavo.Taxes.Transmission.TransmissionPackage.Archive;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;
using WebServiceComms;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("2756ED36-228A-4895-9995-5999B6671EFF")]
	public class MailItem : PackageItem
	{
		private List<string> _destEFINs = new List<string>();
		/// <summary>
		/// Throws on an empty list or on the first entry that int.TryParse rejects; TrueForAll
		/// serves only as a loop. For example "00123" passes, but "12345678901" fails because it
		/// exceeds the int range.
		/// </summary>
		private void VerifyEFINs(List<string> destEFINs)
		{
			if (destEFINs.Count == 0)
			{
				throw new Exception("MailItem must contain at least one EFIN to send mail to (ToEFIN property)");
			}
			destEFINs.TrueForAll(val =>
			{
				int n;
				if (int.TryParse(val, out n))
				{
					return true;
				}
				throw new Exception("Non numeric EFIN found in send to list: " + val);
			});
    }

		public IList<string> DestEFINs
		{
			get { return _destEFINs; }
		}

		/// <summary>
		/// No check happens here; bad EFINs surface only when ToReturnBundleItemManifest runs.
		/// </summary>
		public void AddDestEFIN(string eFIN)
		{
			_destEFINs.Add(eFIN);
		}

		protected override string FilenamePrefix
		{
			get { return "Mail"; }
		}

		internal MailItem(string[] destEFINs, IInAdaptor itemData) : base(itemData)
		{
			if (destEFINs != null)
			{
				_destEFINs.AddRange(destEFINs);
			}
		}

		/// <summary>
		/// Gets its bytes from the archive under the manifest's filename instead of from an
		/// adaptor.
		/// </summary>
		internal MailItem(TransmissionManifestMail manifest, IArchiveExtractorWrapper archive)
		{
		_destEFINs.AddRange(manifest.ToEFIN);
			archiveFilename = manifest.ArchiveFilename;
			itemData = archive.GetFileBytes(archiveFilename);
		}

		internal override object ToReturnBundleItemManifest()
		{
			var manifest = new TransmissionManifestMail();
			VerifyEFINs(_destEFINs);
			manifest.ToEFIN = _destEFINs.ToArray();
			manifest.ArchiveFilename = archiveFilename;
			return manifest;
		}
	}
}
