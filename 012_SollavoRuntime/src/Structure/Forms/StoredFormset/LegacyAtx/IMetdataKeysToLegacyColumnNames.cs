/*
 * Maps metadata keys to the column names of a legacy table, along with its primary key info and a
 * further mapping it is joined with.
 */
namespace Sollavo.Runtime.Structure.Forms.StoredFormset.LegacyAtx
{
    using System.Collections.Generic;

    using Core.Metadata;

    public interface IMetdataKeysToLegacyColumnNames
    {
        string LegacyTableName { get; }

        PrimaryKeyInfo PrimaryKeyInfo { get; }

        IDictionary<MetadataKey, string> Pairs { get; }

        IMetdataKeysToLegacyColumnNames JoinedWith { get; }
    }
}
