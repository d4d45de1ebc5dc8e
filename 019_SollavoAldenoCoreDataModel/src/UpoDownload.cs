/*
 * One download item tied to a job by JobId, holding file data and a reply as strings along with
 * integer Status and Itemid.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
    public class UpoDownload
    {

        public virtual int Id
        {
            get;
            set;
        }

        public virtual int JobId
        {
            get;
            set;
        }

        public virtual string Filedata
        {
            get;
            set;
        }

        public virtual string Reply
        {
            get;
            set;
        }

        /// <summary>
        /// A raw int rather than an enum, so no named status values are attached here.
        /// </summary>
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
