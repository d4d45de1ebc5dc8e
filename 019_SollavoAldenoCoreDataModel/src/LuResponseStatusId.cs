/*
 * Composite key of Agency and SubType, compared by string value.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public class LuResponseStatusId
	{
		public virtual string Agency
		{
			get;
			set;
		}
		
		public virtual string SubType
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

			LuResponseStatusId p = obj as LuResponseStatusId;
			
			if( p == null )
			{
				return false;
			}

			return this.Agency == p.Agency
				&& this.SubType == p.SubType;
		}
		
		public override int GetHashCode()
		{
			int hash = 57;
			
			// If either part is null this throws NullReferenceException, although Equals treats
			// two nulls as equal.
			hash = 27 * hash * this.Agency.GetHashCode();
			hash = 27 * hash * this.SubType.GetHashCode();

			return hash;
		}
	}
}
