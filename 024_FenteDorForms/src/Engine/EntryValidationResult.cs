/*
 * A validation result for one form entry, capturing the entry's reference and its value at
 * construction; the parameterless constructor leaves Reference null.
 */
namespace FenteDor.Forms.Engine
{
	using FenteDor.Core;
	using FenteDor.Forms.Core;
	using FenteDor.Forms.Core.DataValidation;

	public sealed class EntryValidationResult :
		ValidationResult
	{
		private ElementReference _reference;

		public EntryValidationResult()
		{ }
		public EntryValidationResult(Entry entry)
		{
			_reference = entry.Reference;
			this.OriginalValue = entry.Value;
		}

		public ElementReference Reference
		{
			get { return _reference; }
		}
	}
}
