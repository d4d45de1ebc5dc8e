/*
 * One uploaded file's bytes with its upload, job, script and item ids, the reply text and a
 * numeric status.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
	public class UpoUpload
	{
		public virtual int UploadId
		{
			get;
			set;
		}

		public virtual int JobId
		{
			get;
			set;
		}

		public virtual int ScriptId
		{
			get;
			set;
		}

		public virtual byte[] Filedata
		{
			get;
			set;
		}

		public virtual string Reply
		{
			get;
			set;
		}

		public virtual int Status
		{
			get;
			set;
		}

		public virtual int Itemid
		{
			get;
			set;
		}
	}
}
