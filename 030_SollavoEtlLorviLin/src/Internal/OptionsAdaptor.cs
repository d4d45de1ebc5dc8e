namespace Sollavo.Etl.LorviLin.Internal
{
    using Sollavo.Etl.LorviLin.Interop;

    /// <summary>Defines the <see cref="OptionsAdaptor" />.</summary>
	public class OptionsAdaptor : IOptionsAdaptorReader, IOptionsAdaptor
	{
		#region Private Members

		/// <summary>Defines the _options.</summary>
		private readonly Options _options = new Options();

		#endregion Private Members

        #region Construction

        /// <summary>Initializes a new instance of the <see cref="OptionsAdaptor"/> class.</summary>
		public OptionsAdaptor() { }

		#endregion Construction

		/// <summary>The SetOption.</summary>
		/// <param name="name">The name<see cref="string"/>.</param>
		/// <param name="value">The value<see cref="string"/>.</param>
		public void SetOption(string name, string value) { this._options.Add(Sollavo.Etl.Options.Parse($"{name}={value}")); }

		/// <summary>The OptionExists.</summary>
		/// <param name="name">The name<see cref="string"/>.</param>
		/// <returns>The <see cref="bool"/>.</returns>
		public bool OptionExists(string name) { return this._options.HasOption(name); }

		/// <summary>The GetOption.</summary>
		/// <param name="name">The name<see cref="string"/>.</param>
		/// <returns>The <see cref="string"/>.</returns>
		public string GetOption(string name) { return this._options.Item(name).Value.ToString(); }

		/// <summary>Gets the Options.</summary>
		public Options Options { get { return this._options; } }
	}
}
