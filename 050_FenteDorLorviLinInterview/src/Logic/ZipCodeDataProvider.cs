using System;
using System.Data.Odbc;
using System.Linq;
using System.Text;
using FenteDor.LorviLin.Interview.Properties;

namespace FenteDor.LorviLin.Interview.Logic
{
    /// <summary>
    /// Reads and writes zip, city and state rows through ODBC, opening a new connection for each
    /// call and closing it before returning.
    /// </summary>
    public class ZipCodeDataProvider : IZipCodeDataProvider
    {
        /// <summary>
        /// looks up an address based on zip code in the configuration database that comes with LorviLin Interview product.
        /// </summary>
        /// <param name="zipCode">5 or 9 digit zipcode to look up on</param>
        /// <returns>A ZipCodeInfo structure that contains city and State info</returns>
        public ZipCodeInfo Lookup(string zipCode)
        {
            ZipCodeInfo zci = new ZipCodeInfo();

            // The configured SQL takes the zip code as an ODBC parameter (?), so the formatting
            // finds no placeholder to fill.
            string command = string.Format(Settings.Default.ZipCodeGetSQL, EscapeSqlValue(zipCode));
            // The connection string is the configured DSN, then one space, then the four-digit tax
            // year.
            using (OdbcConnection conn = new OdbcConnection(Settings.Default.LorviLinDSN + " " + Settings.Default.FourDigitYear))
            {
                conn.Open();
                OdbcCommand cmd = conn.CreateCommand();
                cmd.CommandText = command;
                cmd.Parameters.AddWithValue("zip", zipCode);
                OdbcDataReader reader = cmd.ExecuteReader();

                // Only the first row is read. Columns 0, 1 and 2 are taken as zip, city and state
                // in that order, so the configured query has to select them in that order.
                if (reader.Read())
                {
                    zci.Zip = reader.GetString(0);
                    zci.City = reader.GetString(1);
                    zci.State = reader.GetString(2);
                    zci.Found = true;
                }
                else
                {
                    // On a miss every field is set to empty text rather than left null, so callers
                    // can use the strings without a null check.
                    zci.Zip = "";
                    zci.City = "";
                    zci.State = "";
                    zci.Found = false;
                }
                reader.Close();
                conn.Close();
            }

            return zci;
        }
        /// <summary>
        /// inserts a new record into the database. The record need not necessarily match
        /// the key record.
        ///
        /// WARNING: not especially robust in understanding bad data coming in. isLegalName() should
        /// be invoked to determine whether the city record is valid.
        /// </summary>
        /// <param name="zipCodeInfo">data for the db</param>
        /// <returns>true on successful insert</returns>
        public Boolean InsertZipcodeRecord(ZipCodeInfo zipCodeInfo)
        {
            int rowCount = 0;

            // The values are passed as ODBC parameters in the order city, state, zip, and the
            // configured insert text has to take its ? markers in the same order.
            string command = string.Format(Settings.Default.ZipCodeInsertSQL,
                EscapeSqlValue(zipCodeInfo.City), EscapeSqlValue(zipCodeInfo.State), EscapeSqlValue(zipCodeInfo.Zip));

            using (OdbcConnection conn = new OdbcConnection(Settings.Default.LorviLinDSN + " " + Settings.Default.FourDigitYear))
            {
                conn.Open();
                OdbcCommand cmd = conn.CreateCommand();
                cmd.CommandText = command;
                cmd.Parameters.AddWithValue("city", zipCodeInfo.City);
                cmd.Parameters.AddWithValue("state", zipCodeInfo.State);
                cmd.Parameters.AddWithValue("zip", zipCodeInfo.Zip);
                try
                {
                    // Any failure during the insert, such as a duplicate key, is swallowed and
                    // counted as zero rows. The caller only sees false. A failure in Open is not
                    // caught.
                    rowCount = cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    rowCount = 0;
                }
                conn.Close();
            }

            return rowCount > 0;
        }

        /// <summary>
        /// updates a record in the database. The record need not exist in the db prior to invoking
        /// this method, but would defeat the point to provide wrong data based on an erroneous
        /// user screen input. If you are in doubt use InsertZipcodeRecord logic instead.
        ///
        /// WARNING: not especially robust in understanding bad data coming in. isLegalName() should
        /// be invoked to determine whether the city record is valid.
        /// </summary>
        /// <param name="zipCodeInfo">data for the new record</param>
        /// <returns>false if no record was updated, true if an update occurred (which might indicate an insert)</returns>
        public Boolean UpdateZipcodeRecord(ZipCodeInfo zipCodeInfo)
        {

            int rowCount = 0;

            // The update takes the same parameter order as the insert: city, state, zip.
            string command = string.Format(Settings.Default.ZipCodeUpdateSQL,
                EscapeSqlValue(zipCodeInfo.City), EscapeSqlValue(zipCodeInfo.State), EscapeSqlValue(zipCodeInfo.Zip));

            using (OdbcConnection conn = new OdbcConnection(Settings.Default.LorviLinDSN + " " + Settings.Default.FourDigitYear))
            {
                conn.Open();
                OdbcCommand cmd = conn.CreateCommand();
                cmd.CommandText = command;
                cmd.Parameters.AddWithValue("city", zipCodeInfo.City);
                cmd.Parameters.AddWithValue("state", zipCodeInfo.State);
                cmd.Parameters.AddWithValue("zip", zipCodeInfo.Zip);
                try
                {
                    rowCount = cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    rowCount = 0;
                }
                conn.Close();
            }

            // Returns true when at least one row changed. It returns false both when no row
            // matched the zip and when the command threw.
            return rowCount > 0;
        }

        /// <summary>
        /// Doubles single quotes so a value can be placed inside a quoted SQL literal.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // Null passes through, and string.Format renders it as empty text. For example,
            // O'NEILL becomes O''NEILL.
            return value == null ? null : value.Replace("'", "''");
        }
    }
    /// <summary>
    /// Simple container of zip code data.
    /// </summary>
    public class ZipCodeInfo
    {
        string city = "";
        /// <summary>
        /// The city is stored in upper case. Setting City to null throws, because ToUpper is called
        /// on the value.
        /// </summary>
        public string City { get { return city; } set { city = value.ToUpper(); } }
        public string State { get; set; }
        public string Zip { get; set; }
        public Boolean Found { get; set; }
    }

}
