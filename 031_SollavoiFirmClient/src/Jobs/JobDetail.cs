/*
 * Status of one job as deserialized from the job endpoint: its type, period, target and status
 * dates, status text and StatusPercent.
 */
namespace Sollavo.iFirm.Client.Jobs
{
    using System;

    public class JobDetail
    {
        public string JobType { get; set; }

        public DateTime PeriodEndDate { get; set; }

        public DateTime TargetEndDate { get; set; }

        public DateTime StatusDate { get; set; }

        public string Status { get; set; }

        public double StatusPercent { get; set; }
    }
}
