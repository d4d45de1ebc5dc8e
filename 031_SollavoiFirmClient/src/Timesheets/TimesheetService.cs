using System;

using Sollavo.iFirm.Client.Jobs;

namespace Sollavo.iFirm.Client.Timesheets
{
    public class TimesheetService
    {
        /// <summary>Gets a URL to launch the time entry screen with sufficient parameters (mode is 'simple') to prompt the user to create a new time entry for the specified time.</summary>
        /// <param name="elapsedTime">The time lapsed.</param>
        /// <param name="jobKey">Optional validated job key. May be <see langword="null"/>. Invalid job keys may result in an error being displayed in the UI.</param>
        public static Uri GetRelativeTimeEntryUrl(TimeSpan elapsedTime, ImplicitJobKey jobKey = null)
        {
            // elapsed is whole seconds with the fraction dropped, so 90.9 s gives 90. A job key is
            // inserted through its string form, before mode.
            if (jobKey == null)
                return new Uri($@"/apm/2/timesheet/tapp?mode=simple&elapsed={(int)elapsedTime.TotalSeconds}", UriKind.Relative);
            return new Uri($@"/apm/2/timesheet/tapp?{jobKey}&mode=simple&elapsed={(int)elapsedTime.TotalSeconds}", UriKind.Relative);
        }
    }
}
