using System;

namespace Sollavo.Core.Matrix
{
    /// <summary>
    /// A table's row by the table's unique name and the row's unique id; equal when both are.
    /// </summary>
    public sealed class RowAssociation : IEquatable<RowAssociation>
    {
        public RowAssociation(string tableName, int rowUniqueId)
        {
            TableName = tableName;
            RowUniqueId = rowUniqueId;
        }

        public string TableName { get; }

        public int RowUniqueId { get; }

        public bool Equals(RowAssociation other)
        {
            return other != null && other.RowUniqueId == RowUniqueId && string.Equals(other.TableName, TableName, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as RowAssociation);
        }

        public override int GetHashCode()
        {
            return (TableName ?? string.Empty).GetHashCode() * 31 + RowUniqueId;
        }
    }
}
