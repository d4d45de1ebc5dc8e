/*
 * Keeps attachments in a list in the order they are added and exposes them to COM. It counts them
 * in a separate field and joins all their bytes on demand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;


namespace Sollavo.Taxes.ElectronicFiling
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class BinaryAttachmentCollection : IBinaryAttachmentCollection
    {
        #region IBinaryAttachmentCollection Members

        public void Add(IBinaryAttachment binaryAttachment)
        {
            if (binaryAttachment == null)
            {
                throw new ArgumentNullException("binaryAttachment");
            }

            binaryAttachments.Add(binaryAttachment);
            // Count reads this field rather than the list, so any code that changes the list must
            // update this field as well.
            binaryAttachmentCount += 1;
        }

        public int Count
        {
            get { return binaryAttachmentCount; }
        }
        #endregion

        #region IEnumerable<IBinaryAttachment> Members

        public IEnumerator<IBinaryAttachment> GetEnumerator()
        {
            return binaryAttachments.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        private List<IBinaryAttachment> binaryAttachments = new List<IBinaryAttachment>();
        private int binaryAttachmentCount = 0;

        public byte[] Data
        {
            // Joins the Data of each attachment, in the order added, into a new array that is
            // rebuilt on every read. For example, attachments of 3 and 2 bytes give a 5-byte
            // array.
            get { return binaryAttachments.SelectMany(a => a.Data).ToArray(); }
        }
    }
}
