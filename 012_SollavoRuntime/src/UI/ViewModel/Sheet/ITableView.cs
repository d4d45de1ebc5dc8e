/*
 * Declares table views. A navigator moves between records by index with first, next, previous and
 * last, and tracks an active column name. A view exposes name, data and navigator, and a list
 * variant adds sorting.
 */
using Sollavo.Runtime.Calculation.Values.Tables;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public interface ITableNavigator
    {
        int ActiveRecord { get; set; }
        string ActiveCol { get; set; }
        int RecordCount { get; }
        void First();
        void Next();
        void Prev();
        void Last();
    }

    public interface ITableView
    {
        string Name { get; }
        ITable Data { get; }
        ITableNavigator Navigator { get; }
    }

    public interface ITableListView : ITableView
    {
        bool IsSortable { get; }
        void ShowActiveEntry();
        void Sort();
    }
}
