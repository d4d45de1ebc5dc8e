/*
 * Supplies the fixed list of income types as a two-column DataTable for selection lists.
 * getIncomeTypes builds a dictionary keyed 0 to 9, with key 0 holding an "Add Item..." entry.
 * loadIncomeTypes copies every entry into rows, while loadIncomeTypesWithout copies only the
 * entries whose type number is not in a given array. Each call builds a new dictionary and a new
 * table.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace FenteDor.LorviLin.Interview.Logic
{
    class IncomeType
    {
        /// <summary>
        /// Column names shared by the table schema and the row writes below.
        /// </summary>
        public const string COLUMN_TYPE = "Type";
        public const string COLUMN_DESCRIPTION = "Description";

        /// <summary>The income type numbers of the list below.</summary>
        public enum Types { W2 = 1, NinteenNinetyEightR = 2, BusinessPenalty = 3, Business = 4, W2G = 5, Interest = 6, Dividends = 7, Unemployment = 8, other = 9, SS1099 = 10 }

        private int type;
        private string description;

        public IncomeType() { }

        public int IncType
        {
            get
            {
                return type;
            }

            set
            {
                type = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                description = value;
            }
        }

        private DataTable createDataTable()
        {
            DataTable temp = new DataTable();

            // The column types are resolved by name, giving an Int32 type column and a String
            // description column.
            temp.Columns.Add(new DataColumn(COLUMN_TYPE, System.Type.GetType("System.Int32")));
            temp.Columns.Add(new DataColumn(COLUMN_DESCRIPTION, System.Type.GetType("System.String")));

            return temp;
        }

        /// <summary>
        /// Keys run from 0 to 9 without gaps, which both loaders rely on because they look entries
        /// up by index from 0 to Count - 1; a gap would make the lookup throw KeyNotFoundException.
        /// Key 9 holds type number 10, so the enum value 9 has no entry.
        /// </summary>
        private Dictionary<int, IncomeType> getIncomeTypes()
        {
            Dictionary<int, IncomeType> temp = new Dictionary<int, IncomeType>();

            IncomeType objIncType =  new IncomeType();

            objIncType.IncType = 0;
            objIncType.Description = "Add Item...";
            temp.Add(0, objIncType);

            objIncType = new IncomeType();
            objIncType.IncType = 1;
            objIncType.Description = "W2";
            temp.Add(1, objIncType);

            objIncType = new IncomeType();
            objIncType.IncType = 2;
            objIncType.Description = "1099R";
            temp.Add(2, objIncType);

            objIncType = new IncomeType();
            objIncType.IncType = 3;
            objIncType.Description = "1099R/PENALTY";
            temp.Add(3, objIncType);

            objIncType = new IncomeType();
            objIncType.IncType = 4;
            objIncType.Description = "BUSINESS/1099-MISC";
            temp.Add(4, objIncType);

            objIncType = new IncomeType();
            objIncType.IncType = 5;
            objIncType.Description = "W2G";
            temp.Add(5, objIncType);

            objIncType = new IncomeType();
            objIncType.IncType = 6;
            objIncType.Description = "INTEREST";
            temp.Add(6, objIncType);

            objIncType = new IncomeType();
            objIncType.IncType = 7;
            objIncType.Description = "DIVIDENDS";
            temp.Add(7, objIncType);

            objIncType = new IncomeType();
            objIncType.IncType = 8;
            objIncType.Description = "UNEMPLOYMENT";
            temp.Add(8, objIncType);

            objIncType = new IncomeType();
            // The row written for this entry carries the type number 10, not its key 9.
            objIncType.IncType = 10;
            objIncType.Description = "SOCIAL SECURITY";
            temp.Add(9, objIncType);

            return temp;
        }

        public DataTable loadIncomeTypes()
        {
            DataTable dtTemp = createDataTable();
            Dictionary<int, IncomeType> dicIncomeTypes = getIncomeTypes();

            // Rows are added in key order, so "Add Item..." is the first row.
            for (int i = 0; i < dicIncomeTypes.Count; i++)
            {
                DataRow row = dtTemp.NewRow();
                row[COLUMN_TYPE] = dicIncomeTypes[i].IncType;
                row[COLUMN_DESCRIPTION] = dicIncomeTypes[i].Description;
                dtTemp.Rows.Add(row);
            }

            return dtTemp;
        }

        /// <summary>
        /// Returns false only when the type is in the array and is non-zero, so type 0 is never
        /// excluded. For types {1, 10}, W2 and SOCIAL SECURITY are dropped and the other eight
        /// entries remain.
        /// </summary>
        private bool verifyType(int [] types, int type)
        {
            for (int i = 0; i < types.Length; i++)
            {
                if (types[i] == type && types[i] != 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the same rows as loadIncomeTypes, minus those verifyType rejects; an empty array
        /// returns all ten rows.
        /// </summary>
        public DataTable loadIncomeTypesWithout(int[] types)
        {
            DataTable dtTemp = createDataTable();
            Dictionary<int, IncomeType> dicIncomeTypes = getIncomeTypes();

            for (int i = 0; i < dicIncomeTypes.Count; i++)
            {
                if (verifyType(types, dicIncomeTypes[i].IncType))
                {
                    DataRow row = dtTemp.NewRow();
                    row[COLUMN_TYPE] = dicIncomeTypes[i].IncType;
                    row[COLUMN_DESCRIPTION] = dicIncomeTypes[i].Description;
                    dtTemp.Rows.Add(row);
                }
            }

            return dtTemp;
        }
    }
}
