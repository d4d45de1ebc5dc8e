/*
 * Stores one binary payload with its primary, sub and entity type classifications, a reference id
 * and a creation time.
 */
using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel
{
	using System;


	public class DataTable
	{
		public virtual int Id
		{
			get;
			set;
		}

		public virtual PrimaryType DataType
		{
			get;
			set;
		}

		public virtual SubType DataSubType
		{
			get;
			set;
		}

		public virtual EntityType DataEntity
		{
			get;
			set;
		}

		public virtual byte[] Data
		{
			get;
			set;
		}
		
		public virtual int ReferenceId
		{
			get;
			set;
		}

		public virtual DateTime? CreatedAt
		{
			get;
			set;
		}

		/// <summary>
		/// Kept as a string rather than a bool, like IsArchived, and the class puts no limit on
		/// which strings appear.
		/// </summary>
		public virtual string IsRead
		{
			get;
			set;
		}

		public virtual string IsArchived
		{
			get;
			set;
		}
	}
}
