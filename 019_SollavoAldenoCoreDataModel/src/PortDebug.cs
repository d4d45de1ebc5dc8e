using System;

namespace Sollavo.Aldeno.Core.DataModel
{
	/// <summary>
	/// Debug settings and file paths for one port on one machine.
	/// </summary>
	public class PortDebug
	{
		#region Fields
        /// <summary>
        /// Machineid
        /// </summary>
        public virtual int machineid
        {
            get;
            set;
        }

        /// <summary>
        /// Portid
        /// </summary>
        public virtual int portid
        {
            get;
            set;
        }

        /// <summary>
        /// Porttypeid
        /// </summary>
        public virtual int porttypeid
        {
            get;
            set;
        }

        /// <summary>
        /// Callid
        /// </summary>
        public virtual long callid
        {
            get;
            set;
        }

        /// <summary>
        /// Debugtime
        /// </summary>
        public virtual DateTime debugtime
        {
            get;
            set;
        }

        /// <summary>
        /// Logfile
        /// </summary>
        public virtual string logfile
        {
            get;
            set;
        }

        /// <summary>
        /// Tracefile
        /// </summary>
        public virtual string tracefile
        {
            get;
            set;
        }

        /// <summary>
        /// Session file
        /// </summary>
        public virtual string sessionfile
        {
            get;
            set;
        }

        /// <summary>
        /// Hold flag
        /// </summary>
        public virtual bool? hold
        {
            // Null means the hold flag was never set, which is distinct from false.
            get;
            set;
        }
		#endregion
	}
}
