using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Sollavo.Core;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using System.Reactive.Subjects;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.Elements
{
	/// <summary>
	/// Editor overlay that follows the active cell, carries its widgets and publishes edit events
	/// for the sheet to handle.
	/// </summary>
	public class EditableCellElement : RectangleElement, ISupportsTabNavigation
	{
		public EditableCellElement(SheetViewModel viewModel, ISheetViewModelServices services)
			: base(viewModel)
		{
			_services = services;
		}

		#region Public Members
		public CellElement CellElement
		{
			get
			{
				return _cellElement;
			}
			// Order matters: the old cell is unhooked and deactivated, and CellElementChanging
			// fires with the old cell before the field is replaced.
			set
			{
				if (_cellElement != null)
				{
					_cellElement.PropertyChanged -= _cellElement_PropertyChanged;
					_cellElement.IsActiveCell = false;
					_cellElementChanging.OnNext(_cellElement);
				}

				_cellElement = value;
				// A null value throws here; only real cells may be assigned.
				_cell = _cellElement.BoundCell;
				_cellElement.IsActiveCell = true;
				Top = _cellElement.Top;
				Left = _cellElement.Left;
				Width = _cellElement.Width;
				Height = _cellElement.Height;

				// Widgets go after Left is copied, since AdjustPosition moves Left further to fit
				// front widgets.
				SetWidgets();
				Visibility = System.Windows.Visibility.Visible;

				OnPropertyChanged("Cell");
				OnPropertyChanged("CellElement");
				OnPropertyChanged("SelectableValues");
				OnPropertyChanged("ContextMenuItems");

				// The new handler is hooked only after the sheet is told, so notifications raised
				// during the switch are not forwarded.
				Sheet.ActiveCellChanged();
				_cellElement.PropertyChanged += _cellElement_PropertyChanged;
			}
		}

		public bool EditsOccurred
		{
			get; set;
		}
		#endregion

		#region Widgets

		private void SetWidgets()
		{
			if (_services != null && _cellElement != null)
			{
				Widgets = _services.GetViewModelElementFactory()
					.CreateWidgetElements(Sheet, _cellElement);
				AdjustPosition();
			}
		}

		/// <summary>
		/// Widths of front widgets plus a 1-unit gap each are taken off Left, e.g. two 16-wide
		/// widgets move the editor 34 left of the cell.
		/// </summary>
		private void AdjustPosition()
		{
			this.Left = _cellElement.Left;
			var offset = 0d;
			foreach (var widget in Widgets.Where(a => a.RelativePosition == RelativePosition.Front))
			{
				offset += widget.Width + 1;
			}
			Left -= offset;
		}

		public IEnumerable<WidgetElement> Widgets
		{
			get { return _widgets; }
			set 
			{ 
				_widgets = value;

				OnPropertyChanged("Widgets");
			}
		}

		#endregion

		#region Additional Properties and Event Handlers

		/// <summary>
		/// Event handler for PropertyChanged event raised when the Cell Element changes.
		/// </summary>
		/// <remarks>
		/// NOTE: this method handles special event types and passes along all events to the OnPropertyChanged.
		/// </remarks>
		/// <param name="sender">The CellElement which has its PropertyChanged event called.</param>
		/// <param name="e">The PropertyChangedEventArgs containing the specifics about the property changed event.</param>
		private void _cellElement_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Forwarded names go out unchanged, and the list and menu are always re-announced
			// because either may depend on any cell property.
			if (e.PropertyName == "IsOverridden")
				OverrideChanging();
			// A lock change can change which widgets apply, so they are rebuilt.
			if (e.PropertyName == "IsLocked")
				LockChanging();

			OnPropertyChanged(e.PropertyName);
            OnPropertyChanged("SelectableValues");
            OnPropertyChanged("ContextMenuItems");
		}
		#endregion

		/// <summary>
		/// Asked from the services on every read; needs _services and an assigned CellElement.
		/// </summary>
		public IEnumerable<CellValueItem> SelectableValues
		{
			get
			{
                var cellValueListService = _services.GetCellValueListServices();
                return cellValueListService.GetList(CellElement.BoundCell).Items;
			}
		}

		public IEnumerable<ContextMenuItem> ContextMenuItems
		{
			get
			{
                var contextMenuServices = _services.GetContextMenuServices();
                return contextMenuServices.GetMenuContent(this.CellElement.BoundCell);
			}
		}

		public Visibility Visibility
		{
			get
			{
				return _visibility;
			}
			set
			{
				_visibility = value;
				OnPropertyChanged("Visibility");
			}
		}

		#region Event observables

		private readonly Subject<CellElement> _cellElementChanging = new Subject<CellElement>();
		private readonly Subject<CellElement> _cellElementCommitEdit = new Subject<CellElement>();
		private readonly Subject<CellElement> _cellElementCancelEdit = new Subject<CellElement>();
        private readonly Subject<CellElement> _cellElementShowValueList = new Subject<CellElement>();
		private readonly Subject<CellElement> _cellElementOverrideChanging = new Subject<CellElement>();
		private readonly Subject<CellElement> _cellElementLockChanging = new Subject<CellElement>();
		private readonly Subject<CellElement> _cellElementCommitEditComplete = new Subject<CellElement>();

		/// <summary>
		/// Raised when the EditableCellElement receives a request to edit a different CellElement
		/// </summary>
		public IObservable<CellElement> CellElementChanging { get { return _cellElementChanging; } }

		/// <summary>
		/// Raised when the EditableCellElement receives a request to commit the edit to the bound CellElement.
		/// </summary>
		public IObservable<CellElement> CellElementCommitEdit { get { return _cellElementCommitEdit; } }

		/// <summary>
		/// Raised when the EditableCellElement receives a request to cancel the edit to the bound CellElement.
		/// </summary>
		public IObservable<CellElement> CellElementCancelEdit { get { return _cellElementCancelEdit; } }

		/// <summary>
		/// Raised when the EditableCellElement receives a request to show its value list.
		/// </summary>
		public IObservable<CellElement> CellElementShowValueList { get { return _cellElementShowValueList; } }

		/// <summary>
		/// Raised when the EditableCellElement receives a request to change the override state.
		/// </summary>
		public IObservable<CellElement> CellElementOverrideChanging { get { return _cellElementOverrideChanging; } }

		/// <summary>
		/// Raised when the EditableCellElement receives a request to change the lock state.
		/// </summary>
		public IObservable<CellElement> CellElementLockChanging { get { return _cellElementLockChanging; } }

		/// <summary>
		/// Raised when the EditableCellElement signals that a commit edit has completed.
		/// </summary>
		public IObservable<CellElement> CellElementCommitEditComplete { get { return _cellElementCommitEditComplete; } }

		/// <summary>
		/// Requests commit on the editable cell element.
		/// </summary>
		public void CommitEdit()
		{
			_cellElementCommitEdit.OnNext(_cellElement);
		}

		/// <summary>
		/// Signals the Commit Edit command has completed.
		/// </summary>
		public void CommitEditComplete()
		{
			// Reports the current cell; use the overload when navigation may already have moved
			// the active cell.
			CommitEditComplete(_cellElement);
		}

		/// <summary>
		/// Signals the Commit Edit command has completed.
		/// </summary>
		/// <remarks>
		/// An explicit cell element is passed since after a commit occurs the commands that handle the {Left,Right,Up,Down}Arrow
		/// events often change the active cell element.
		/// </remarks>
		/// <param name="cellElement"></param>
		public void CommitEditComplete(CellElement cellElement)
		{
			_cellElementCommitEditComplete.OnNext(cellElement);
		}

		/// <summary>
		/// Requests cancel edit on the editable cell element.
		/// </summary>
		public void CancelEdit()
		{
			_cellElementCancelEdit.OnNext(_cellElement);
		}

        /// <summary>
        /// Requests the cell value list on the editable cell element.
        /// </summary>
        public void ShowCellValueList()
        {
            _cellElementShowValueList.OnNext(_cellElement);
        }

		/// <summary>
		/// Informs the sheet that the override state will be changed for the current CellElement
		/// </summary>
		private void OverrideChanging()
		{
			_cellElementOverrideChanging.OnNext(_cellElement);
		}

		/// <summary>
		/// Refreshes the widgets when the lock state of the current CellElement changes.
		/// </summary>
		private void LockChanging()
		{
			SetWidgets();
			_cellElementLockChanging.OnNext(_cellElement);
		}
		#endregion

		#region ISupportsTabNavigation Implementation

		public int TabOrder
		{
			get { return this.CellElement.TabOrder; }
		}

		public SheetViewModelElement Element
		{
			get { return this.CellElement; }
		}

		public Sollavo.Runtime.Calculation.Values.ICellBase BoundCell
		{
			get 
			{ 
				return _cell; 
			}
		}

		#endregion

		private readonly ISheetViewModelServices _services;
		private Sollavo.Runtime.Calculation.Values.ICellBase _cell;
		private CellElement _cellElement;
		private IEnumerable<WidgetElement> _widgets;
		private Visibility _visibility;

        public void PreviewKeyDown(KeyEventArgs e)
        {
        }
    }
}
