/*
 * Turns a metadata-key-to-column mapper into a SQL SELECT and reads the current recordset row back
 * into ItemProviderMetadata. A mapper can have one JoinedWith mapper. In that case columns are
 * table-qualified, the two tables are inner-joined on their ".Id" columns, and both mappers'
 * values go into one metadata object. Pairs with an empty column name are left out of the query
 * and skipped when reading.
 */
extern alias Interactive;
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;
using ADODB;
using Interactive::System.Linq;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset.LegacyAtx
{
	public class LegacyMetadataReaderHelper
	{
		public static string CreateSql(IMetdataKeysToLegacyColumnNames mapper)
		{
			var sql = "Select ";
			// Columns are qualified with the table name only when there is a join; a single-table
			// query uses bare column names.
			var s = mapper.JoinedWith == null ? "" : mapper.LegacyTableName + ".";
			foreach (var pair in mapper.Pairs)
			{
				if (!(pair.Value.IsEmpty()))
				{
					sql += s + pair.Value + ", ";
				}
			}
			if (mapper.JoinedWith != null)
			{
				s = mapper.JoinedWith.LegacyTableName + ".";
				foreach (var pair in mapper.JoinedWith.Pairs)
				{
					if (!(pair.Value.IsEmpty()))
					{
						sql += s + pair.Value + ", ";
					}
				}

			}
			//remove last comma
			sql = sql.Remove(sql.Length - 2, 2);

			sql += " from " + mapper.LegacyTableName;

			if (mapper.JoinedWith != null)
			{
				var leftId = FindIdPair(mapper, ".Id");
				var rightId = FindIdPair(mapper.JoinedWith, ".Id");

				// For tables A and B with id columns i and j this produces "... from A INNER JOIN
				// B ON A.i = B.j".
				sql +=
					" INNER JOIN " + mapper.JoinedWith.LegacyTableName +
					" ON " + mapper.LegacyTableName + "." + leftId.Value +
					" = " + mapper.JoinedWith.LegacyTableName + "." + rightId.Value;
			}

			return sql;
		}

		public static void AddToItemProviderMetadata(IMetdataKeysToLegacyColumnNames mapper, ADODB.Recordset rs, ItemProviderMetadata mdProvider)
		{
			foreach (var pair in mapper.Pairs)
			{
				try
				{
					if (pair.Value == "") continue;
					object v = rs.Fields[pair.Value].Value;
					var t = v.GetType();
					// Types are matched exactly. Int16 is widened to int and float to double.
					// DBNull leaves the key unset, and any other type is ignored. An exception
					// while reading a field is swallowed, and only that key is skipped.
					if (t == typeof(string))
					{
						mdProvider[pair.Key] = (string)v;
					}
					else if (t == typeof(DBNull))
					{
						// do nothing
					}
					else if (t == typeof(Int16))
					{
						mdProvider[pair.Key] = (int)(short)v;
					}
					else if (t == typeof(int))
					{
						mdProvider[pair.Key] = (int)v;
					}
					else if (t == typeof(decimal))
					{
						mdProvider[pair.Key] = (decimal)v;
					}
					else if (t == typeof(double))
					{
						mdProvider[pair.Key] = (double)v;
					}
					else if (t == typeof(float))
					{
						mdProvider[pair.Key] = (double)(float)v;
					}
					else if (t == typeof(bool))
					{
						mdProvider[pair.Key] = (bool)v;
					}
				}
				catch (Exception x)
				{
				}

			}
		}
		public static ItemProviderMetadata CreateItemProviderMetadata(IMetdataKeysToLegacyColumnNames mapper, ADODB.Recordset rs)
		{
			var mdProvider = new ItemProviderMetadata();

			AddToItemProviderMetadata(mapper, rs, mdProvider);

			if (mapper.JoinedWith != null)
			{
				// The joined table's values are written into the same metadata after the main
				// table's values.
				AddToItemProviderMetadata(mapper.JoinedWith, rs, mdProvider);
			}

			return mdProvider;
		}

		/// <summary>
		/// Returns the first pair whose key name ends with the suffix, or a pair with a null key
		/// and value when none does.
		/// </summary>
		public static KeyValuePair<MetadataKey, string> FindIdPair(IMetdataKeysToLegacyColumnNames mapper, string key)
		{
			var res = KeyValuePair.Create<MetadataKey, string>(null, null);
			foreach (var pair in mapper.Pairs)
			{
				if (pair.Key.Name.EndsWith(key))
				{
					res = pair;
					break;
				}
			}
			return res;
		}
	}
}
