namespace Sollavo.Core.Matrix
{
    /// <summary>
    /// Ties each row of a table to the row it stands for, so that a row can be found again after
    /// the rows are sorted, inserted or deleted.
    /// </summary>
    public interface IRowAssociations
    {
        int NumRows { get; }

        /// <summary>
        /// The association of the row, numbered from 1.
        /// </summary>
        RowAssociation AssociatedRow(int rowNum);
    }
}
