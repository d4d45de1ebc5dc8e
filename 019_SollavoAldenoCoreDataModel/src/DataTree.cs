/*
 * Wraps a DataTable payload together with its own copy of the type classifications, the Client and
 * FromClient references, an optional Parent tree, and creation time, read time and file name. The
 * four-argument constructor fills both copies of the classifications from the same values. After
 * that the two copies are independent.
 */
using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel
{
	using System;

	public class DataTree
	{
		private DataTable _dataTable;
		private PrimaryType _primaryType;
		private SubType _subType;
		private EntityType _entityType;

		/// <summary>
		/// Leaves Data null and the type fields at their defaults.
		/// </summary>
		public DataTree() {}

		/// <summary>
		/// Sets the tree's type fields and builds a new DataTable with the same types and the given
		/// bytes. That DataTable's Id, ReferenceId and CreatedAt keep their defaults.
		/// </summary>
		public DataTree(PrimaryType primaryType, SubType subType, EntityType entityType, byte[] data )
		{
			_primaryType = primaryType;
			_subType = subType;
			_entityType = entityType;
			_dataTable = new DataTable {
				DataType = primaryType,
				DataSubType = subType,
				DataEntity = entityType,
				Data = data 
			};
		}

		#region Properties

		public virtual int Id
		{
			get;
			set;
		}

		public virtual PrimaryType DataType
		{
			get
			{
				return _primaryType;
			}

			set
			{
				// Changes only the tree's copy, so Data.DataType keeps its earlier value; the same
				// holds for DataSubType and DataEntity.
				_primaryType = value;
			}
		}

		public virtual SubType DataSubType
		{
			get
			{
				return _subType;
			}

			set
			{
				_subType = value;
			}
		}

		public virtual EntityType DataEntity
		{
			get
			{
				return _entityType;
			}

			set
			{
				_entityType = value;
			}
		}

		public virtual DataTable Data
		{
			get
			{
				return _dataTable;
			}

			set
			{
				_dataTable = value;
			}
		}

		public virtual Client Client
		{
			get;
			set;
		}

		public virtual Client FromClient
		{
			get;
			set;
		}

		public virtual DataTree Parent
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
		/// Date the DataTree was last read
		/// </summary>
		public virtual DateTime? ReadAt
		{
			get;
			set;
		}

		public virtual string FileName
		{
			get;
			set;
		}


		#endregion
	}
}
