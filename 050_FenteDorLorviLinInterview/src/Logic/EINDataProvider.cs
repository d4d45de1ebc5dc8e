/*
 * Looks up an employer by EIN over ODBC and returns an EINData holding its name and address. A
 * null or empty EIN, or a query that reads no row, returns a fresh EINData whose Found flag is not
 * set here. The connection string is the training or live DSN setting, chosen by
 * InterviewVariables.training, followed by a space and the configured four-digit year.
 */
using System;
using System.Data;
using System.Data.Odbc;
using FenteDor.LorviLin.Interview.Properties;

namespace FenteDor.LorviLin.Interview.Logic
{
    public class EINDataProvider : IEinDataProvider
    {
        public EINData Lookup(string ein)
        {
            EINData einData = new EINData();
            if (!string.IsNullOrEmpty(ein))
            {
                string odbcString;

                if (InterviewVariables.training)
                {
                    odbcString = Settings.Default.LorviLinTrainingDSN + " " + Settings.Default.FourDigitYear;
                }
                else
                {
                    odbcString = Settings.Default.LorviLinDSN + " " + Settings.Default.FourDigitYear;
                }

                using (OdbcConnection connection = new OdbcConnection(odbcString))
                {
                    connection.Open();

                    OdbcCommand cmd = connection.CreateCommand();
                    // The configured SQL takes the EIN as an ODBC parameter (?), so the formatting
                    // finds no placeholder to fill.
                    cmd.CommandText = string.Format(Settings.Default.SelectEINDataCommandText, ein.Replace("'", "''"));
                    // OdbcCommand binds parameters by position, so this value fills the first ? in
                    // the configured SQL and its name is not matched.
                    cmd.Parameters.AddWithValue("ein", ein);

                    OdbcDataReader reader = cmd.ExecuteReader();

                    // Only the first row is read and any further rows are ignored. Column 1 is
                    // skipped, and a database null in any column that is read becomes an empty
                    // string.
                    if (reader.Read())
                    {
                        einData.EmployerName = !reader.IsDBNull(0) ? reader.GetString(0) : string.Empty;
                        einData.Address = !reader.IsDBNull(2) ? reader.GetString(2) : string.Empty;
                        einData.CareOfAddress = !reader.IsDBNull(3) ? reader.GetString(3) : string.Empty;
                        einData.City = !reader.IsDBNull(4) ? reader.GetString(4) : string.Empty;
                        einData.State = !reader.IsDBNull(5) ? reader.GetString(5) : string.Empty;
                        einData.Zip = !reader.IsDBNull(6) ? reader.GetString(6) : string.Empty;
                        einData.Found = true;
                    }

                    reader.Close();
                    connection.Close();
                }
            }
 
            return einData;
        }
    }
}
