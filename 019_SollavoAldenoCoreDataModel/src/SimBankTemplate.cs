/*
 * Template record with a bank id, ack type, status and template text. Each value sits in an
 * explicit private field behind pass-through accessors.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public class SimBankTemplate
	{
		#region Backing Fields

		private int _id;
		private string _bankId;
		private string _ackType;
		private string _status;
		private string _template;
		private string _isLoadTest;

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

		public virtual string BankId
		{
			get
			{
				return _bankId;
			}

			set
			{
				_bankId = value;
			}
		}

		public virtual string AckType
		{
			get
			{
				return _ackType;
			}

			set
			{
				_ackType = value;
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

		/// <summary>
		/// A string, not a bool, and no code here limits which values it may hold.
		/// </summary>
		public virtual string IsLoadTest
		{
			get
			{
				return _isLoadTest;
			}

			set
			{
				_isLoadTest = value;
			}
		}

		#endregion
	}
}
