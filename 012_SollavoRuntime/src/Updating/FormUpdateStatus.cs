/*
 * Tracks two completion flags for each registered version number and reports whether every
 * registered version has finished for one status type. AddVersion registers versions, and Finished
 * marks one version and then checks them all.
 */
using System.Collections.Generic;

namespace Sollavo.Runtime.Updating
{
    public class FormUpdateStatus
    {
        private readonly Dictionary<int, FormUpdateVersionStatus> _versionResults = new Dictionary<int, FormUpdateVersionStatus>();
        
        public void AddVersion(int version)
        {
            // Registering an existing version again is ignored, so its flags are kept.
            if(!_versionResults.ContainsKey(version))
            {
                var formVersionResult = new FormUpdateVersionStatus();
                _versionResults.Add(version, formVersionResult);
            }
        }

        public bool Finished(StatusType statusType, int version)
        {
            if (_versionResults.ContainsKey(version))
            {
                // An unregistered version is not added, but the check below still runs over the
                // registered ones.
                _versionResults[version].VersionStatus[(int) statusType] = true;
            }

            // With no versions registered, the loop does not run and the result is true.
            bool allVersionsFinished = true;
            foreach (var d in _versionResults)
            {
                if (!d.Value.VersionStatus[(int) statusType])
                {
                    allVersionsFinished = false;
                    break;
                }
            }
            return allVersionsFinished;
        }
    }

    public class FormUpdateVersionStatus
    {
        /// <summary>
        /// Indexed by casting StatusType to int, so a status whose value is outside 0 to 1 throws.
        /// </summary>
        public bool[] VersionStatus = new bool[2];
    }
}
