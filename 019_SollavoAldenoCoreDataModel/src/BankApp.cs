/*
 * Carries one bank application record linked to an Efile, its transmitting and ERO clients, its
 * EfileType and its Product. It also holds raw and formatted data, file names, a status and
 * timing. Its only logic is RalType, which translates to and from the single-letter code held in
 * DBRalType.
 */
using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel
{
	using System;


	public class BankApp
	{
		#region Members

		public virtual int Id
		{
			get;
			set;
		}

		public virtual string FormName
		{
			get;
			set;
		}

		public virtual string Data
		{
			get;
			set;
		}

		public virtual Efile Efile
		{
			get;
			set;
		}

		public virtual Client XmitClient
		{
			get;
			set;
		}

		public virtual EfileType EfileType
		{
			get;
			set;
		}

		public virtual string BankID
		{
			get;
			set;
		}

		public virtual string Tin
		{
			get;
			set;
		}

		public virtual Client EroClient
		{
			get;
			set;
		}

		public virtual int XmitId
		{
			get;
			set;
		}

		public virtual string FileName
		{
			get;
			set;
		}

		public virtual DateTime CreatedAt
		{
			get;
			set;
		}

		public virtual DateTime? ProcessedAt
		{
			get;
			set;
		}

		public virtual int Status
		{
			get;
			set;
		}

		public virtual RalType RalType
		{
			get
			{
				// "R" gives Ral and "C" gives Erc. Null, empty or any other code gives Unknown.
				switch( DBRalType )
				{
					case "R":
						return RalType.Ral;
					case "C":
						return RalType.Erc;
					default:
						return RalType.Unknown;
				}
				
			}
			
			set 
			{
				// Only Ral and Erc write a code. Any other value, Unknown included, leaves
				// DBRalType unchanged, so setting Unknown after Ral keeps "R" and the getter still
				// returns Ral.
				switch ( value )
				{
					case RalType.Ral:
						DBRalType = "R";
						break;
					case RalType.Erc:
						DBRalType = "C";
						break;
				}
			}
		}

		/// <summary>
		/// Raw letter behind RalType. Writing it directly skips the enum and can store codes that
		/// the getter reports as Unknown.
		/// </summary>
		public virtual string DBRalType
		{
			get;
			set;
		}

		public virtual string Format
		{
			get;
			set;
		}

		public virtual string FormattedDataFileName
		{
			get;
			set;
		}

		public virtual string FormattedData
		{
			get;
			set;
		}

		public virtual string FeeCollectType
		{
			get;
			set;
		}

		public virtual bool FeeCollect
		{
			get;
			set;
		}

		public virtual Product Product
		{
			get;
			set;
		}

		public virtual int BundleId
		{
			get;
			set;
		}

		public virtual string BankAppReportingData
		{
			get;
			set;
		}

		#endregion
	}
}
