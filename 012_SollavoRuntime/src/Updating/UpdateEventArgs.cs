/*
 * Event arguments that pair an UpdateEvent value with the UpdateItem it concerns, both held in
 * public mutable fields.
 */
using System;

namespace Sollavo.Runtime.Updating
{
    public class UpdateEventArgs : EventArgs
    {
        public UpdateEvent Event;
        public UpdateItem Item;

        public UpdateEventArgs(UpdateEvent updateEvent, UpdateItem updateItem)
        {
            Event = updateEvent;
            Item = updateItem;
        }
    }
}
