namespace FenteDor.Forms.Client {
	/// <summary>
	/// Represents a single mapping value which corresponds to a state for single mapped element. Value is used to store text which is presented to the user to assume on its own or intended to be used to compose other values.
	/// </summary>
	public sealed class MappingValue
    {
		/// <summary>
		/// Stored negated: true means the value is not available, so a new value must be built with
		/// false to be usable.
		/// </summary>
		private bool _valueNotAvailable;
		private string _mapValue;
		private string _knownName;

		/// <summary>
		/// Initializes a new instance of the MappingValue class.
		/// </summary>
		/// <param name="knownName">Name of the element.</param>
		/// <param name="mapValue">Value of the element mapped.</param>
		/// <param name="valueNotAvailable">Indicates whether value is currently available.</param>
		public MappingValue ( string knownName, string mapValue, bool valueNotAvailable ) {
			_knownName = knownName;
			_mapValue = mapValue;
			_valueNotAvailable = valueNotAvailable;
		}

		/// <summary>
		/// Gets or sets a value indicating whether value is currently available.
		/// </summary>
		/// <value><b>true</b> if is not currently available; otherwise, <b>false</b>.</value>
		public bool ValueNotAvailable {
			get { return _valueNotAvailable; }
			set { _valueNotAvailable = value; }
		}

		/// <summary>
		/// Gets or sets value of the element.
		/// </summary>
		/// <value>Value of the element.</value>
		public string MapValue {
			get { return _mapValue; }
			set { _mapValue = value; }
		}

		/// <summary>
		/// Gets or sets name of the mapped element.
		/// </summary>
		/// <value>Name of the mapped element.</value>
		public string KnownName {
			get { return _knownName; }
			set { _knownName = value; }
		}
	}
}
