/*
 * Describes a change to a set of positioned cells as two optional arrays: membership changes, each
 * pairing a DeltaAction with a cell id, and presentation changes for individual cells. The
 * constructor calls Empty, so both arrays start as empty optionals rather than null.
 */
using System.Runtime.Serialization;
using Sollavo.Core;

namespace Sollavo.Runtime.Presentation.Delta
{
    [DataContract]
    public class PositionedCellCollectionChange
    {
        [DataMember(Order = 1)]
        public DeltaAction Action { get; set; }
        [DataMember(Order = 2)]
        public int CellId { get; set; }
    }

    [DataContract]
    public class PositionedCellDelta
    {
        public PositionedCellDelta()
        {
            Empty();
        }

        [DataMember(Order = 1)]
        public Optional<PositionedCellCollectionChange[]> CollectionChanges { get; set; }

        [DataMember(Order = 2)]
        public Optional<PositionedCellPresentationDelta[]> CellChanges { get; set; }

        public PositionedCellDelta Empty()
        {
            CollectionChanges = Optional<PositionedCellCollectionChange[]>.Empty;
            CellChanges = Optional<PositionedCellPresentationDelta[]>.Empty;
            return this;
        }
    }
}
