using System.Collections.Generic;
using System.Diagnostics;
using FenteDor.Forms.Core;
using FenteDor.Forms.Engine;

namespace FenteDor.Forms.Views
{
	/// <summary>
	/// The ViewData is used to transfer data to and from a view
	/// whenever we want to get the data out of a binder without
	/// firing triggers.
	/// </summary>
	[DebuggerDisplay( "ViewData( DescriptorName:{Descriptor.Name} Copy:{Copy} )" )]
	public class ViewData
	{
		private ViewDescriptor _descriptor;
        private int _copy;

        /// <summary>
        /// Values keep the order in which they were added, and UpdateBinder applies them in that
        /// order.
        /// </summary>
        private List<EntryValue> _entryValues = new List<EntryValue>();

		/// <summary>
		/// Initializes the <see cref="ViewData"/> instance.
		/// </summary>
		public ViewData()
		{
		}

		/// <summary>
		/// Initializes the <see cref="ViewData"/> instance.
		/// </summary>
		/// <param name="descriptor">Descriptor.</param>
		public ViewData( ViewDescriptor descriptor ) : this( descriptor, 1 )
		{
		}

		/// <summary>
		/// Initializes the <see cref="ViewData"/> instance.
		/// </summary>
		public ViewData( ViewDescriptor descriptor, int copy )
		{
			this._descriptor = descriptor;
			this._copy = copy;
		}

        /// <summary>
        /// Initializes the <see cref="ViewData"/> instance.
        /// </summary>
        public ViewData(ViewDescriptor descriptor, int copy, IEnumerable<EntryValue> entryValues)
        {
            this._descriptor = descriptor;
            this._copy = copy;

            AddRange(entryValues);
        }


        /// <summary>
        /// The ViewDescriptor that defines this data.
        /// </summary>
        public ViewDescriptor Descriptor
        {
            get {
                return this._descriptor;
            }
        }
        /// <summary>
        /// The copy to which this data applies.
        /// </summary>
        public int Copy
        {
            get {
                return this._copy;
            }
        }

        /// <summary>
        /// Collection of EntryValues contained in this data.
        /// </summary>
        public ICollection<EntryValue> EntryValues
        {
            get {
                return _entryValues;
            }
        }

        void AddRange(IEnumerable<EntryValue> values)
        {
            _entryValues.AddRange(values);
        }

        void Clear()
        {
            _entryValues.Clear();
        }


		/// <summary>
		/// Returns an EntryValue that has the given reference. This
		/// returns Nothing if not found.
		/// </summary>
		/// <param name="reference">Reference.</param>
		public EntryValue GetEntryValue( ElementReference reference )
		{
			// Returns the first match only, by the ElementReference == operator; duplicates after
			// it are never returned.
			return _entryValues.Find( delegate( EntryValue ev ) { return ev.Reference == reference; } );
		}



		/// <summary>
		/// This returns a new ViewData that contains a copy of each of the
		/// EntryValues that have the Changed flag set to True. This is used
		/// whenever we need to process events -after- a given ViewData has
		/// been cached, so the event has the latest information from the UI. 
		/// </summary>
		public ViewData ChangesOnlyClone( bool resetChanges )
		{
			List<EntryValue> evList = new List<EntryValue>();

			foreach ( EntryValue ev in this.EntryValues )
			{
				if ( ev.Changed == true )
                {
					// A copy is taken before the flags are cleared, so the clone keeps its Changed
					// state while the original is reset.
					evList.Add( ev.CreateCopy() );

					if ( resetChanges )
						ev.ClearChangeFlags();	
				}
			}

			// The clone shares Descriptor and Copy with the original but holds only the changed
			// values.
			return new ViewData( this.Descriptor, this.Copy, evList );
		}

		/// <summary>
		/// This clones and clears the change flags.
		/// </summary>
		public ViewData ChangesOnlyClone()
		{
			return this.ChangesOnlyClone( true );
		}

		/// <summary>
		/// This updates the given binder with the changed entries only.
		/// </summary>
		public BinderUpdateResults UpdateBinderWithChanges( Binder binder )
		{
			// there is no reason to iterate through -entire- data, since
			// nothing changed in it. We're only interested in passing the
			// changed items to the binder.

			ViewData changes = this.ChangesOnlyClone();

			return changes.UpdateBinder( binder );
		}

		/// <summary>
		/// This updates the given binder with the data in this object.
		/// </summary>
		public BinderUpdateResults UpdateBinder( Binder binder )
		{
			BinderUpdateResults results = new BinderUpdateResults();
			
			// This processes all the normal (0..9) post-update trigger processing.

			foreach ( EntryValue ev in this.EntryValues )
				ev.UpdateBinder( binder, results );

			// This processes all the PostUpdate (99) triggers,
			// such as commands that can be deferred to the end.

			foreach ( EntryValue ev in this.EntryValues )
				ev.CallTriggers( binder, EntryTriggerClassification.AfterUpdateDeferred, results );

			return results;
		}

		/// <summary>
		/// This accepts a ViewData object and returns a filled out ViewData object
		/// based on the data from the binder.
		/// </summary>
		public static ViewData GetDataFromBinder( Binder binder, FormViewInfo viewInfo, ViewData dataToFill )
		{
			// Descriptors are compared by name only, so two descriptor objects with the same name
			// count as a match.
			if ( dataToFill.Descriptor.Name != viewInfo.Descriptor.Name )
				throw new EngineException( "Attempt to retrieve data from binder where View and ViewData do not match" );

			int copy = viewInfo.Copy;

			// Fills the given object in place and returns that same instance; the copy number
			// comes from the view info, not from dataToFill.Copy.
			foreach ( EntryValue ev in dataToFill.EntryValues )
				ev.Fill( binder, copy );

			return dataToFill;
		}

		/// <summary>
		/// This creates a default ViewData object just as the view would,
		/// then calls GetDataFromBinder to fill it.
		/// </summary>
		public static ViewData GetDataFromBinder( Binder binder, FormViewInfo viewInfo )
		{
			ViewDefinition viewDef = viewInfo.GetViewDefinition();
			ViewData dataToFill = viewDef.GetDefaultViewData( viewInfo.Copy );
			return GetDataFromBinder( binder, viewInfo, dataToFill );
		}
	}
}
