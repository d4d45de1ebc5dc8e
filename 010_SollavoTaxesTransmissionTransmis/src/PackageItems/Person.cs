/*
 * A plain mutable holder for the ids and names of a primary and a secondary person; every property
 * reads and writes its backing field directly with no checks, and each one starts as null.
 */
namespace Sollavo.Taxes.Transmission.TransmissionPackage.PackageItems
{
	public class Person
	{
		private string _primaryId;
		public string PrimaryId { get { return _primaryId; } set { _primaryId = value; } }
		private string _primaryFirstName;
		public string PrimaryFirstName { get { return _primaryFirstName; } set { _primaryFirstName = value; } }
		private string _primaryMiddleInitial;
		public string PrimaryMiddleInitial { get { return _primaryMiddleInitial; } set { _primaryMiddleInitial = value; } }
		private string _primaryLastName;
		public string PrimaryLastName { get { return _primaryLastName; } set { _primaryLastName = value; } }
		private string _secondaryId;
		public string SecondaryId { get { return _secondaryId; } set { _secondaryId = value; } }
		private string _secondaryFirstName;
		public string SecondaryFirstName { get { return _secondaryFirstName; } set { _secondaryFirstName = value; } }
		private string _secondaryMiddleInitial;
		public string SecondaryMiddleInitial { get { return _secondaryMiddleInitial; } set { _secondaryMiddleInitial = value; } }
		private string _secondaryLastName;
		public string SecondaryLastName { get { return _secondaryLastName; } set { _secondaryLastName = value; } }
		/// <summary>
		/// The secondary person has a TIN next to its id, while the primary person has only an id.
		/// </summary>
		private string _secondaryTin;
		public string SecondaryTin { get { return _secondaryTin; } set { _secondaryTin = value; } }
	}
}
