/*
 * Holds an attachment's raw bytes together with its Product, Efile, XmitId, link, state id and
 * Tin, plus a DateReceived that is nullable and so may be unset.
 */
using System;

using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel
{
    public class Attachment
    {
        public virtual int Id { get; set; }

        public virtual byte[] Data { get; set; }

        public virtual Product Product { get; set; }

        public virtual int XmitId { get; set; }

        public virtual string AttachmentLink { get; set; }

        public virtual DateTime? DateReceived { get; set; }

        public virtual string StateId { get; set; }

        public virtual string Tin { get; set; }

        public virtual Efile Efile { get; set; }
    }
}
