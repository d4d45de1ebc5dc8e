using System.Diagnostics.CodeAnalysis;

namespace Sollavo.Etl
{
    /// <summary>
    /// Allows an error or report item to reference a data slot.
    /// </summary>
    public class DataSlotErrorReference : IDataSlotErrorReference
    {
        /// <summary>
        /// Keeps the slot so that an error or report item can point back at the data it concerns.
        /// </summary>
        [SuppressMessage( "Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Binding" )]
        public DataSlotErrorReference( DataSlot slot )
        {
            this.Slot = slot;
        }

        public DataSlot Slot { get; private set; }
    }
}
