using System;
using System.Xml.Serialization;

namespace Sollavo.Taxes.BankProducts.WELSAVO.Proxy
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "mtvnCWSvcRes")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "mtvnCWSvcRes", IsNullable = false)]
	public partial class MtvnSvcRes
	{
		private MtvnSvcResMtvnSvcVer mtvnSvcVerField;

		private string msgUUIDField;

		private MtvnSvcResSvc[] svcField;

		private string errCdeField;

		private string errMsgField;

		/// <remarks/>
		public MtvnSvcResMtvnSvcVer MtvnSvcVer
		{
			get
			{
				return this.mtvnSvcVerField;
			}
			set
			{
				this.mtvnSvcVerField = value;
			}
		}
 
		/// <remarks/>
		public string MsgUUID
		{
			get
			{
				return this.msgUUIDField;
			}
			set
			{
				this.msgUUIDField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Svc")]
		public MtvnSvcResSvc[] Svc
		{
			get
			{
				return this.svcField;
			}
			set
			{
				this.svcField = value;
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
		public string ErrMsg
		{
			get
			{
				return this.errMsgField;
			}
			set
			{
				this.errMsgField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "mtvnCWSvcRes")]
	public partial class MtvnSvcResSvc
	{
		private MtvnSvcResSvcSvcParms svcParmsField;

		private MtvnSvcResSvcMsgData msgDataField;

		private string errCdeField;

		private string errMsgField;

		/// <remarks/>
		public MtvnSvcResSvcSvcParms SvcParms
		{
			get
			{
				return this.svcParmsField;
			}
			set
			{
				this.svcParmsField = value;
			}
		}

		/// <remarks/>
		public MtvnSvcResSvcMsgData MsgData
		{
			get
			{
				return this.msgDataField;
			}
			set
			{
				this.msgDataField = value;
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
		public string ErrMsg
		{
			get
			{
				return this.errMsgField;
			}
			set
			{
				this.errMsgField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "mtvnCWSvcRes")]
	public partial class MtvnSvcResSvcSvcParms
	{
		private string applIDField;

		private string svcIDField;

		private string svcVerField;

		private string rqstUUIDField;

		/// <remarks/>
		public string ApplID
		{
			get
			{
				return this.applIDField;
			}
			set
			{
				this.applIDField = value;
			}
		}

		/// <remarks/>
		public string SvcID
		{
			get
			{
				return this.svcIDField;
			}
			set
			{
				this.svcIDField = value;
			}
		}

		/// <remarks/>
		public string SvcVer
		{
			get
			{
				return this.svcVerField;
			}
			set
			{
				this.svcVerField = value;
			}
		}

		/// <remarks/>
		public string RqstUUID
		{
			get
			{
				return this.rqstUUIDField;
			}
			set
			{
				this.rqstUUIDField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "mtvnCWSvcRes")]
	public partial class MtvnSvcResSvcMsgData
	{
		private object itemField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("CBAcctNbrGenResData", typeof(MtvnSvcResSvcMsgDataCBAcctNbrGenResData), Namespace = "mtvnCWCBAcctNbrGenResData")]
		[System.Xml.Serialization.XmlElementAttribute("MBPassResData", typeof(MtvnSvcResSvcMsgDataMBPassResData), Namespace = "mtvnCWMBPassResData")]
		[System.Xml.Serialization.XmlElementAttribute("CBNewCrdAcctResData", typeof(MtvnSvcResSvcMsgDataCBNewCrdAcctResData), Namespace = "mtvnCWCBNewCrdAcctResData")]
		public object Item
		{
			get
			{
				return this.itemField;
			}
			set
			{
				this.itemField = value;
			}
		}
	}
}
