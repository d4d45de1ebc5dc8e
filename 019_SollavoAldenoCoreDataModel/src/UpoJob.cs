/*
 * A scheduled job row linking a script and a machine by id, with priority, status, retry count, a
 * timestamp, a process date and a frequency.
 */
using System;

namespace Sollavo.Aldeno.Core.DataModel
{
    public class UpoJob
    {

        public virtual int Id
        {
            get;
            set;
        }

        public virtual int Scriptid
        {
            get;
            set;
        }

        public virtual int Machineid
        {
            get;
            set;
        }

        public virtual int Priority
        {
            get;
            set;
        }

        /// <summary>
        /// Timestamp and Processdate are non-nullable DateTime, so an unset value reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public virtual DateTime Timestamp
        {
            get;
            set;
        }

        public virtual int Status
        {
            get;
            set;
        }

        public virtual DateTime Processdate
        {
            get;
            set;
        }

        /// <summary>
        /// A double with no unit stated here.
        /// </summary>
        public virtual double Frequency
        {
            get;
            set;
        }

        public virtual string Description
        {
            get;
            set;
        }

        /// <summary>
        /// A string rather than a bool, so its allowed values are not enforced by this class.
        /// </summary>
        public virtual string Archived
        {
            get;
            set;
        }

        public virtual int Retries
        {
            get;
            set;
        }
    }
}
