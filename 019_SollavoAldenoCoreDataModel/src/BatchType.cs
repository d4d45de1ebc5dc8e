/*
 * Lookup value for a batch kind: a numeric Id, a short Code and a Description. Each is stored in
 * an explicit private field behind pass-through accessors that add no checks.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public class BatchType
	{
		#region Backing Fields

		private int _id;
		private string _code;
		private string _desc;

		#endregion

		#region Properties

		/// <summary>
		/// Id
		/// </summary>
		public virtual int Id
		{
			get
			{
				return _id;
			}

			set
			{
				_id = value;
			}
		}

		/// <summary>
		/// Code
		/// </summary>
		public virtual string Code
		{
			get
			{
				return _code;
			}

			set
			{
				_code = value;
			}
		}

		/// <summary>
		/// Description
		/// </summary>
		public virtual string Description
		{
			get
			{
				return _desc;
			}

			set
			{
				_desc = value;
			}
		}
		#endregion
	}
}
