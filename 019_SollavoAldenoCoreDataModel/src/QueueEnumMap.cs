/*
 * Maps a queue name to a data type, subtype and entity type, each held twice: once as a string and
 * once as a typed value from Sollavo.Taxes.DataModel.
 */
using System.Collections.Generic;

using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel
{
	public class QueueEnumMap
	{
		public virtual string Queue
		{
			get;
			set;
		}

        /// <summary>
        /// Each string and its typed partner are separate auto-properties; setting one never
        /// updates the other, so callers must keep the pairs consistent.
        /// </summary>
        public virtual string DataTypeEnum
        {
            get;
            set;
        }

        public virtual PrimaryType DataType
        {
            get;
            set;
        }

        public virtual string DataSubTypeEnum
        {
            get;
            set;
        }

        public virtual SubType DataSubType
        {
            get;
            set;
        }

        public virtual string EntityEnum
        {
            get;
            set;
        }

        public virtual EntityType EntityType
        {
            get;
            set;
        }

	}
}
