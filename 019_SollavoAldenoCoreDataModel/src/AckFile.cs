/*
 * Represents one acknowledgement file with its name, raw data and created and processed times, and
 * holds the list of Ack records read from it. Each Ack points back through its AckFile property,
 * but nothing here keeps the two sides in step. Equality and hashing rest on Id only.
 */
using System.Collections.Generic;

namespace Sollavo.Aldeno.Core.DataModel {
	[System.Serializable()]
	public class AckFile {

		#region Private Member Variables

		protected int _id;
		protected System.DateTime? _createdAt;
		protected System.DateTime? _processedAt;
		protected string _filename;
		protected string _data;

		#endregion

		#region Constructors

		public AckFile() { }

		#endregion

		#region Mapping Names

		/// <summary>
		/// String names for the file's members. PropertyNames below carries the same eight values,
		/// so editing one set leaves the other unchanged.
		/// </summary>
		public static class MappingNames {
			public const string AckFile = "AckFile";
			public const string Id = "Id";
			public const string CreatedAt = "CreatedAt";
			public const string ProcessedAt = "ProcessedAt";
			public const string FileName = "FileName";
			public const string Data = "Data";
			public const string AckCollection = "AckCollection";
			public const string Acks = "Acks";
		}
		#endregion

		#region Public Properties

		public virtual int Id {
			get { return _id; }
			set { _id = value; }
		}
		public virtual System.DateTime? CreatedAt {
			get { return _createdAt; }
			set { _createdAt = value; }
		}
		public virtual System.DateTime? ProcessedAt {
			get { return _processedAt; }
			set { _processedAt = value; }
		}
		public virtual string FileName {
			get { return _filename; }
			set { _filename = value; }
		}
		public virtual string Data {
			get { return _data; }
			set { _data = value; }
		}

		/// <summary>
		/// The list starts empty, so a new AckFile yields an empty Acks rather than null. The
		/// private setter stops outside code from replacing the list.
		/// </summary>
		protected IList<Ack> _acks = new List<Ack>();
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public virtual IList<Ack> Acks {
			get { return _acks; }
			private set { _acks = value; }
		}
		#endregion
		#region Object Overrides

		public static class PropertyNames {
			public const string AckFile = "AckFile";
			public const string Id = "Id";
			public const string CreatedAt = "CreatedAt";
			public const string ProcessedAt = "ProcessedAt";
			public const string FileName = "FileName";
			public const string Data = "Data";
			public const string AckCollection = "AckCollection";
			public const string Acks = "Acks";
		}
		/// <summary>
		/// Follows the same rule as Ack.Equals: null or another type gives false, and otherwise
		/// only Id is compared.
		/// </summary>
		public override bool Equals(object obj) {
			if (this == obj)
				return true;

			AckFile p = null;
			try { p = (AckFile)obj; } catch (System.Exception) { return false; }
			if (p != null)
				return (_id == p.Id);
			else
				return false;
		}

		/// <summary>
		/// Gives 1539 * Id, as in Ack.
		/// </summary>
		public override int GetHashCode() {
			int result = 57;
			result = 27 * result * _id.GetHashCode();
			return result;
		}
		#endregion
	}
}
