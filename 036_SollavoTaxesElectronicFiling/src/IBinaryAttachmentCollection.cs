/*
 * Defines the COM-visible contract for an attachment collection: adding attachments, counting them
 * and enumerating them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.ElectronicFiling
{
    [ComVisible(true)]
    [Guid("DB034EC6-CD9C-3BBA-BDF5-E42AFBBFC1A1")]
    public interface IBinaryAttachmentCollection : IEnumerable<IBinaryAttachment>
    {
        void Add(IBinaryAttachment binaryAttachment);
        int Count { get; }
    }
}
