namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// A cell's parent that passes the cell's changes on to its watchers.
    /// </summary>
    public interface ISupportCellNotification
    {
        void NotifyCellChanged(ICellPresentation cellPresentation);
    }
}
