/*
 * A cell with no model cell behind it: it keeps only a local Value and reports no metadata,
 * formula, sheet or override. Its position comes from the presentation when that presentation is a
 * matrix cell. Every Value assignment is pushed through an Rx subject, so subscribers are told of
 * changes the same way as for other ICell implementations.
 */
using System;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Presentation;
using Sollavo.Core.UniformId;
using Sollavo.Core.Metadata;
using Sollavo.Core.Matrix;
using System.Reactive.Subjects;
using Sollavo.Runtime.Structure.Forms.Client;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
	public sealed class CellWithNoBacking : ICell
	{
		public CellWithNoBacking(ICellPresentation cellPresentation)
		{
			_cellPresentation = cellPresentation;
			// Goes through the Value setter, so the subject fires here too, but no one can have
			// subscribed yet.
			Value = RuntimeValue.Unset;
		}

		#region IHasMetadata Members

		public IMetadata Metadata
		{
			get { return NullMetadata.Singleton; }
		}

		#endregion

		#region IObservable<T>

		private readonly Subject<ICell> _subject = new Subject<ICell>();

		private void Updated()
		{
			_subject.OnNext(this);
		}

		#endregion

		public RuntimeValue EnteredValue
		{
			get { return RuntimeValue.Unset; }
		}

		public RuntimeValue CalculatedValue
		{
			get { return RuntimeValue.Unset; }
			// Assignments are dropped, so the getter always stays Unset.
			set { }
		}

		public RuntimeValue Value
		{
			get { return _value; }
			set
			{
				_value = value;
				// Subscribers are notified on every assignment, even when the new value equals the
				// old one.
				Updated();
			}
		}

		public bool IsOverridden
		{
			get { return false; }
		}

		public bool IsCalculated
		{
			get { return false; }
		}

		public void ClearOverride()
		{
		}

		public int Row
		{
			get { return Pos.Row; }
		}

		public int Col
		{
			get { return Pos.Column; }
		}

		public MatrixPos Pos
		{
			// Without a matrix presentation there is no position, so Row and Col are read from
			// MatrixPos.InvalidCell as well.
			get
			{
				//We could remove IMatrixCellPresentation... and, then, not bother asking.
				//I'm inclined also to leave it alone, since I don't really like the idea of passing position separately.
				var cellPresentation = _cellPresentation as IMatrixCellPresentation;

				if(cellPresentation != null)
					return cellPresentation.CellPosition;
				else
				    return MatrixPos.InvalidCell;
			}
		}

		public string Formula
		{
			get { return string.Empty; }
			set { return; }
		}

		public ISheet Sheet
		{
			get { return null; }
		}

		public IUniformId UniformId
		{
			get { throw new NotImplementedException(); }
		}

		public INavigableByUniformId ParentNavigator
		{
			get { throw new NotImplementedException(); }
		}

		public IHasUniformId GetChild(IUniformIdSegment segment)
		{
			throw new NotImplementedException();
		}

		public IDisposable Subscribe(IObserver<ICell> observer)
		{
			// A plain Subject keeps no earlier value, so an observer only receives assignments
			// made after it subscribes.
			return _subject.Subscribe(observer);
		}

		#region Private members

		private readonly ICellPresentation _cellPresentation;
		private RuntimeValue _value;

		#endregion

	}
}
