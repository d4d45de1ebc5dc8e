/*
 * Composite key whose Equals compares all three parts by value.
 */
using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel
{
	public class EfileTypeQueueMapId
	{
		public virtual int EfileTypeId
		{
			get;
			set;
		}
		public virtual string QueueCriteria
		{
			get;
			set;
		}
		public virtual Product Product
		{
			get;
			set;
		}

		public override bool Equals( object obj )
		{
			if( this == obj )
			{
				return true;
			}

			EfileTypeQueueMapId p = obj as EfileTypeQueueMapId;
			
			if( p == null )
			{
				return false;
			}

			// Strings compare by value here, and two null QueueCriteria count as equal.
			return this.EfileTypeId == p.EfileTypeId
				&& this.QueueCriteria == p.QueueCriteria
				&& this.Product == p.Product;
		}

		public override int GetHashCode()
		{
			int hash = 57;
			hash = 27 * hash * this.EfileTypeId.GetHashCode();
			// A null QueueCriteria throws NullReferenceException here even though Equals accepts
			// it. Any factor that hashes to 0, such as EfileTypeId 0, makes the whole hash 0.
			hash = 27 * hash * this.QueueCriteria.GetHashCode();
			hash = 27 * hash * this.Product.GetHashCode();

			return hash;
		}
	}
}
