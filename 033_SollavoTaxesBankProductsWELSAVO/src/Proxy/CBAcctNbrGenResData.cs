using System;
using System.Xml.Serialization;

namespace Sollavo.Taxes.BankProducts.WELSAVO.Proxy
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "mtvnCWCBAcctNbrGenResData")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "mtvnCWCBAcctNbrGenResData", IsNullable = false)]
	public partial class CBAcctNbrGenResData
	{
		private string e130001Field;

		private string e130013Field;

		private string e130015Field;

		private string e130016Field;

		private string errCdeField;

		private string errResnCdeField;

		private CBAcctNbrGenResDataApplMsg[] applMsgLstField;

		/// <remarks/>
		public string E130001
		{
			get
			{
				return this.e130001Field;
			}
			set
			{
				this.e130001Field = value;
			}
		}

		/// <remarks/>
		public string E130013
		{
			get
			{
				return this.e130013Field;
			}
			set
			{
				this.e130013Field = value;
			}
		}

		/// <remarks/>
		public string E130015
		{
			get
			{
				return this.e130015Field;
			}
			set
			{
				this.e130015Field = value;
			}
		}

		/// <remarks/>
		public string E130016
		{
			get
			{
				return this.e130016Field;
			}
			set
			{
				this.e130016Field = value;
			}
		}

		/// <remarks/>
		public string ErrCde
		{
			get
			{
				return this.errCdeField;
			}
			set
			{
				this.errCdeField = value;
			}
		}

		/// <remarks/>
		public string ErrResnCde
		{
			get
			{
				return this.errResnCdeField;
			}
			set
			{
				this.errResnCdeField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlArrayItemAttribute("ApplMsg", IsNullable = false)]
		public CBAcctNbrGenResDataApplMsg[] ApplMsgLst
		{
			get
			{
				return this.applMsgLstField;
			}
			set
			{
				this.applMsgLstField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "mtvnCWCBAcctNbrGenResData")]
	public partial class CBAcctNbrGenResDataApplMsg
	{
		private string applMsgApplIdField;

		private string applMsgNbrField;

		private string applMsgTxtField;

		private string applMsgErrIndField;

		private string applMsgFldField;

		/// <remarks/>
		public string ApplMsgApplId
		{
			get
			{
				return this.applMsgApplIdField;
			}
			set
			{
				this.applMsgApplIdField = value;
			}
		}

		/// <remarks/>
		public string ApplMsgNbr
		{
			get
			{
				return this.applMsgNbrField;
			}
			set
			{
				this.applMsgNbrField = value;
			}
		}

		/// <remarks/>
		public string ApplMsgTxt
		{
			get
			{
				return this.applMsgTxtField;
			}
			set
			{
				this.applMsgTxtField = value;
			}
		}

		/// <remarks/>
		public string ApplMsgErrInd
		{
			get
			{
				return this.applMsgErrIndField;
			}
			set
			{
				this.applMsgErrIndField = value;
			}
		}

		/// <remarks/>
		public string ApplMsgFld
		{
			get
			{
				return this.applMsgFldField;
			}
			set
			{
				this.applMsgFldField = value;
			}
		}
	}
}
