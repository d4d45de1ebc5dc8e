using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Sollavo.Core.Diagnostics;
using System.Linq;
using Sollavo.Etl.Storage;
using Sollavo.Etl.LorviLin.Interop;

namespace Sollavo.Etl.LorviLin.Internal
{
	/// <summary>This is an implementation for communications between .NET and unmanaged code.  The attributes must be
	/// present for .NET to know to include the interface necessary for late binding between unmanaged and .NET code.</summary>
	/// <exclude />
	[ComDefaultInterface(typeof(ISourceConnectorAdaptor))]
	public class SourceConnectorAdaptor : ISourceConnectorAdaptor, ISourceDataProvider
	{
        #region Private Members

        /// <summary>Defines the Log.</summary>
        private static readonly ILog Log = LogFactory.GetCurrentClassLogger();

		/// <summary>Defines the _bindingNames.</summary>
		private readonly string[] _bindingNames;

		/// <summary>Defines the _engine.</summary>
		private readonly IEtlEngine _engine;

		#endregion Private Members

		/// <summary>Initializes a new instance of the <see cref="SourceConnectorAdaptor" /> class.</summary>
		/// <param name="engine">The engine<see cref="IEtlEngine" />.</param>
		/// <param name="bindingNames">The bindingNames<see cref="IEnumerable{string}" />.</param>
		public SourceConnectorAdaptor(IEtlEngine engine, IEnumerable<string> bindingNames)
		{
			_engine = engine;
			_bindingNames = bindingNames == null ? new string[0] : bindingNames.ToArray();
		}

		/// <summary>Gets the BindingPool.</summary>
		public IBindingPool BindingPool { get; private set; }

		/// <summary>Gets the Data.</summary>
		public IDataElementSet Data { get; private set; }

        #region Public Methods

        /// <summary>This method is used to get the pool data for the specific kind of data that this connector
        /// was created for in its specific implementation.</summary>
        /// <returns>The resulting data or null if no data was found.</returns>
        public string GetPoolData()
		{
			// Only the first binding name is used. With none, this throws before the try, so
			// nothing is logged.
			var poolName = this._bindingNames[0];

			Log.Debug("Getting data for BindingPool:{0}", poolName);

			try
			{
				var bindingRepository = this._engine.GetService<IItemRepository<string, IBindingPool>>("Default");
				using (Measure.TimeAndReport(Log, "GetPoolData"))
				{
					// The pool is kept so ConvertPool and callers can read it afterwards.
					this.BindingPool = bindingRepository.GetItem(poolName);
					return this.ConvertPool();
				}
			}
			catch (Exception ex)
			{
				Log.ErrorException("Exception while getting data for BindingPool:{0}".FormatWith(poolName), ex);
				throw;
			}
		}

		/// <summary>This method is called when the engine has obtained the data successfully. This causes the
		/// data to be moved into the connector implementation object for later use in the process.</summary>
		/// <param name="data">Take the data passed in by the host as a string and render it ready for use
		/// by the engine to use when creating the e-File.</param>
		public void SetBinderData(string data)
		{
			using (Measure.TimeAndReport(Log, "SetBinderData"))
			{
				// Every call replaces the previous data. A null or empty string leaves an empty
				// set rather than null.
				Data = new DictionaryDataElementSet();
				if (!string.IsNullOrEmpty(data))
				{
					this.ParseDataFromLorvilin(data);
				}
			}
		}

        #endregion

        #region Private Members

        private void ParseDataFromLorvilin(string data)
        {
            // The input has the form "slot=value|slot=value|". Trailing pipes are trimmed so no
            // empty entry is left at the end. For example, "A=1|B|C=x=y|" gives "A=1", "B" and
            // "C=x=y".
            var slots = data.TrimEnd('|').Split('|');

            var dataSlotParser = new LorviLinDataSlotParser();
            var ordinalPosition = 0;
            // Splitting stops at the first '=', so in the example C gets the value "x=y".
            foreach (var kv in slots.Select(sde => sde.Split(new[] { '=' }, 2)))
            {
                var dataSlot = DataSlot.Parse(kv[0], dataSlotParser);
                var valuePassed = kv.Length == 2;

                if (IncludeValue(dataSlot, valuePassed))
                {
                    // The value is trimmed but the slot text is not. A slot with no '=' gets an
                    // empty string.
                    var value = valuePassed ? kv[1].Trim() : string.Empty;
                    // Ordinals start at 1, count only included elements and keep the input order.
                    this.Data.Add(new DataElement(dataSlot, value, null, ++ordinalPosition));
                }
            }
        }

        private static bool IncludeValue(DataSlot slot, bool valuePassed)
        {
            var finalSegment = slot.LastSegment;
            // A slot given without a value is kept only when its last segment carries the
            // must-exist metadata.
            var slotExistenceIsSignificant = finalSegment.HasMetadata &&
                finalSegment.Metadata.HasValue(StandardMetadata.DataSlotSegmentMustExist);

            return valuePassed || slotExistenceIsSignificant;
        }

		/// <summary>Takes the pools and converts them to the binder data that should be returned to the unmanaged LorviLin code.</summary>
		/// <returns>The resulting converted pool expressed back to LorviLin.</returns>
		private string ConvertPool()
		{
			Log.Debug("Converting the pool into interop format.");

			try
			{
				// Convert the Bindings into the LorviLin data element format.
				var values = this.BindingPool.Items
					.Select(b => b.Source.ToString(new LorviLinDataSlotFormatter())).ToArray();

				// An empty pool returns an empty string. Otherwise the slots are joined with the
				// same '|' separator used for input.
				return values.Length == 0 ? string.Empty : string.Join("|", values);
			}
			catch (Exception ex)
			{
				Log.ErrorException("Error Convertering Pool", ex);
				throw;
			}
		}

		#endregion Private Members
	}
}
