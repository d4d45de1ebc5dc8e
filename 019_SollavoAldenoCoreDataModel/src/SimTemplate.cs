/*
 * Template text for a return type and status, with an Id. Each value lives in an explicit private
 * field behind accessors that add no checks or conversions.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public class SimTemplate
	{
		#region Backing Fields

		private int _id;
		private string _returnType;
		private string _status;
		private string _template;

		#endregion

		#region Properties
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

		public virtual string ReturnType
		{
			get
			{
				return _returnType;
			}
			set
			{
				_returnType = value;
			}
		}

		public virtual string Status
		{
			get
			{
				return _status;
			}
			set
			{
				_status = value;
			}
		}

		public virtual string Template
		{
			get
			{
				return _template;
			}
			set
			{
				_template = value;
			}
		}

		#endregion
	}
}
