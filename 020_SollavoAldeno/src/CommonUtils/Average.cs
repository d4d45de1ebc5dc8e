namespace Sollavo.Aldeno.CommonUtils
{
	/// <summary>
	/// Sums up entries and keeps the count, which can be used to calculate
	/// an average value.
	/// </summary>
	public class Average
	{
		#region Fields

		private double _sum;
		private int _count;

		#endregion

		/// <summary>
		/// Adds more entries.
		/// </summary>
		/// <param name="mesurement">Measured value for a single entry.</param>
		public void Add( double mesurement )
		{
			// Example: after Add(2) and Add(4), Value is 6 / 2 = 3.
			++_count;
			_sum += mesurement;
		}

		/// <summary>
		/// Gets an arithmetic average of all entries.
		/// </summary>
		public double Value
		{
			get
			{
				// With no entries the average is 0 rather than the NaN of 0 / 0.
				if ( _count > 0 )
				{
					return ( _sum / _count );
				}
				else
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Returns a string representation of the average value.
		/// </summary>
		/// <returns>A string representing an average value.</returns>
		public override string ToString()
		{
			// Formatted with the current culture.
			return Value.ToString();
		}

		/// <summary>
		/// Returns a string representation of the average value in a given
		/// format.
		/// </summary>
		/// <param name="format">Format to convert the average value to a string.</param>
		/// <returns>A string representing an average value in a given format.</returns>
		public string ToString( string format )
		{
			return Value.ToString( format );
		}
	}
}
