/*
 * Declares the edit control for a cell. Begin, prepare-for-commit, commit and cancel calls drive
 * an edit, and SendChar passes in single characters. Text, selection range, a boolean value and
 * direct value setting let the sheet write and read its content. EditState reports the current
 * display mode.
 */
using Sollavo.Runtime.UI.ViewModel.Sheet;
using Sollavo.Runtime.UI.ViewModel.Sheet.Interactivity;
using Sollavo.Runtime.UI.Views.Interactivity;

namespace Sollavo.Runtime.UI.Views.Controls
{
    public interface IEditControlView : IFocusable
    {
        bool BeginEdit(bool makeActive);
        void PrepareForCommit();
        bool CommitEdit();
        void CancelEdit();
        void SendChar(char c);

        EditDisplayMode EditState { get; }

        void Relayout();

        string Text { get; set; }

        int SelectionStart { get; set; }
        int SelectionLength { get; set; }

        bool IsBooleanModel { get; }
        bool BooleanValue { get; set; }

        void SetValue(object value);
        void RefreshValue();
    }
}
