/*
 * Groups per-form status trackers by form master name, so completion can be followed per form and
 * version. AddForm creates a name's entry on first use and registers the version, and FormFinished
 * forwards to that entry.
 */
using System.Collections.Generic;

namespace Sollavo.Runtime.Updating
{
    public class FormsUpdateStatus
    {
        private readonly Dictionary<string, FormUpdateStatus> _formsResults = new Dictionary<string, FormUpdateStatus>();
        
        public void AddForm(string masterName, int version)
        {
            FormUpdateStatus formResult;

            if (_formsResults.ContainsKey(masterName))
            {
                formResult = _formsResults[masterName];
            }
            else
            {
                formResult = new FormUpdateStatus();
                _formsResults.Add(masterName, formResult);                
            }
            formResult.AddVersion(version);
        }

        public bool FormFinished(StatusType statusType, string masterName, int version)
        {
            if (_formsResults.ContainsKey(masterName))
            {
                var form = _formsResults[masterName];
                // True only when every registered version of this form has the flag set.
                return form.Finished(statusType, version);
            }
            // An unknown form name counts as finished.
            return true;
        }
    }
}
