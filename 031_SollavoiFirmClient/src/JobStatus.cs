/*
 * Carries a job's id, status text and optional completion percentage, which stays null when not
 * supplied.
 */
using System;

namespace Sollavo.iFirm.Client
{
    public class JobStatus
    {
        public JobStatus(int jobId, String status, int? percentComplete = null)
        {
            JobId           = jobId;
            PercentComplete = percentComplete;
            Status          = status;
        }

        public int JobId { get; set; }

        public int? PercentComplete { get; set; }

        public String Status { get; set; }
    }
}
