using System;
using System.Xml.Serialization;

namespace Sollavo.Taxes.BankProducts.WELSAVO.Proxy
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "mtvnCWMBPassResData")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "mtvnCWMBPassResData", IsNullable = false)]
	public partial class MBPassResData
	{
		private MBPassResDataMBPasData[] mBPasDataLstField;

		private string errCdeField;

		private string errResnCdeField;

		private MBPassResDataApplMsg[] applMsgLstField;

		/// <remarks/>
		[System.Xml.Serialization.XmlArrayItemAttribute("MBPasData", IsNullable = false)]
		public MBPassResDataMBPasData[] MBPasDataLst
		{
			get
			{
				return this.mBPasDataLstField;
			}
			set
			{
				this.mBPasDataLstField = value;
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
		public MBPassResDataApplMsg[] ApplMsgLst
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
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "mtvnCWMBPassResData")]
	public partial class MBPassResDataMBPasData
	{
		private string e1005Field;

		private string e1006Field;

		private string e1007Field;

		private string e1008Field;

		private string e1009Field;

		/// <remarks/>
		public string E1005
		{
			get
			{
				return this.e1005Field;
			}
			set
			{
				this.e1005Field = value;
			}
		}

		/// <remarks/>
		public string E1006
		{
			get
			{
				return this.e1006Field;
			}
			set
			{
				this.e1006Field = value;
			}
		}

		/// <remarks/>
		public string E1007
		{
			get
			{
				return this.e1007Field;
			}
			set
			{
				this.e1007Field = value;
			}
		}

		/// <remarks/>
		public string E1008
		{
			get
			{
				return this.e1008Field;
			}
			set
			{
				this.e1008Field = value;
			}
		}

		/// <remarks/>
		public string E1009
		{
			get
			{
				return this.e1009Field;
			}
			set
			{
				this.e1009Field = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "mtvnCWMBPassResData")]
	public partial class MBPassResDataApplMsg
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
