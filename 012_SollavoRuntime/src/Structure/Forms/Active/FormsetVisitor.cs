/*
 * Walks an active formset and passes each form, sheet or cell to a delegate supplied by the
 * caller. FormsetVisitor visits forms directly. For sheets and cells it builds a FormVisitor per
 * form, and FormVisitor builds a SheetVisitor per sheet for cells. Nothing is cached, so each
 * Accept call enumerates the current Items collections again, in their enumeration order.
 */
using System;

namespace Sollavo.Runtime.Structure.Forms.Active
{
    public class FormsetVisitor
    {
        private readonly IActiveFormset _formset;

        public FormsetVisitor(IActiveFormset formset)
        {
            _formset = formset;
        }

        public void Accept(Action<IActiveForm> visitor)
        {
            foreach (var form in _formset.Forms.Items)
            {
                visitor(form);
            }
        }
        /// <summary>
        /// Sheets are visited form by form, through a new FormVisitor for each form in Forms.Items
        /// order.
        /// </summary>
        public void Accept(Action<IActiveSheet> visitor)
        {
            foreach (var form in _formset.Forms.Items)
            {
                var formVisitor = new FormVisitor(form);
                formVisitor.Accept(visitor);
            }
        }

        public void Accept(Action<IActiveCell> visitor)
        {
            foreach (var form in _formset.Forms.Items)
            {
                var formVisitor = new FormVisitor(form);
                formVisitor.Accept(visitor);
            }
        }
    }

    public class FormVisitor
    {
        private readonly IActiveForm _form;

        public FormVisitor(IActiveForm form)
        {
            _form = form;
        }

        public void Accept(Action<IActiveSheet> visitor)
        {
            foreach (var sheet in _form.Sheets.Items)
            {
                visitor(sheet);
            }
        }

        /// <summary>
        /// Cells are reached sheet by sheet, through a new SheetVisitor for each sheet.
        /// </summary>
        public void Accept(Action<IActiveCell> visitor)
        {
            foreach (var sheet in _form.Sheets.Items)
            {
                var sheetVisitor = new SheetVisitor(sheet);
                sheetVisitor.Accept(visitor);
            }
        }
    }
}
