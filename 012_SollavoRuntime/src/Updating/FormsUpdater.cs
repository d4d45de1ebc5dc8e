/*
 * Downloads a batch of form files listed by id, building each server path from the manifest's
 * server path and each id's name, version and original flag. All items go to a single
 * DownloadProcessor call. GetForms returns true once that call returns, without looking at any
 * item's result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Sollavo.Core;
using Sollavo.Core.Download;
using Sollavo.Runtime.Structure.Generic.StoredItem;
using Sollavo.Runtime.Structure.Manifests.App;

namespace Sollavo.Runtime.Updating
{
    public class FormsUpdater
    {
        private readonly IServerInfo _serverInfo;
        private readonly string _year;
        private readonly string _path;

        public FormsUpdater(IServerInfo serverInfo, string year, string path)
        {
            _serverInfo = serverInfo;
            _year = year;
            _path = path;
        }

        public string FormExtension
        {
            get 
            {
                // Int32.Parse throws on a non-numeric year. Years from 2011 on get ".SollavoFmz."
                // and earlier years get ".szp.".
                var numericYear = Int32.Parse(_year);
                if (numericYear >= 2011)
                    return ".SollavoFmz.";
                return ".szp."; 
            }
        }

        public bool GetForms(IStoredItemDescriptor manifestInfo, IEnumerable<UpdateFormMasterId> formIds, CancellationToken cancellationToken, IProgress<DownloadEventArgs> progress = null)
        {
            var downloads = new List<DownloadItem>();
            string filePath = manifestInfo.Metadata[AppManifestMetadata.ServerPath].AsString;

            foreach (var formId in formIds)
            {
                // A missing version becomes 0, and the four-digit padding turns version 3 into
                // "0003".
                int formVersion = formId.Id.Version ?? 0;
                string fileName = formId.Id.Name + FormExtension + formVersion.ToString("0000");
                // Original versions and revisions come from different server folders.
                string fileKind =  formId.IsOriginalVersion ? "/Original/" : "/Revisions/";
                // The server sorts files into Original or Revisions and then into a folder named
                // by the first letter of the form name, for example
                // ".../Revisions/W/W2.SollavoFmz.0003". An empty form name makes First() throw.
                var item = new DownloadItem(filePath + fileKind + formId.Id.Name.First() + "/" +  fileName, Path.Combine(_path, fileName), 0) { Name = fileName };
                               
                // Each file is saved under _path with its own file name, which also becomes the
                // item's Name.
                downloads.Add(item);
            }
            var downloadProcessor = new DownloadProcessor(_serverInfo, _year);
            downloadProcessor.DownloadAll(downloads, cancellationToken, progress);
            return true;
        }
    }
}
