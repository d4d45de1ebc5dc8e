/*
 * Stores a file name and a data supply, set together by AddLeadsData, and returns the data only
 * once a non-empty file name is present.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.Leads
{
    [ComVisible(true)]
    [Guid("9A654C3C-B032-4807-9CFD-BF06B788C9DC")]
    [ClassInterface(ClassInterfaceType.None)]
    public class LorviLinLeadsDataProvider : ILeadsDataProvider
    {
        public string FileName { get; set; } = string.Empty;

        public ILeadsDataSupply LeadsData { get; set; }

        public void AddLeadsData(string fileName, ILeadsDataSupply leadsData)
        {
            FileName   = fileName;
            LeadsData = leadsData;
        }

        public ILeadsDataSupply GetData()
        { 
            // FileName starts as string.Empty, so calling this before AddLeadsData throws.
            // LeadsData itself may be null and is returned as is.
            if (string.IsNullOrEmpty(FileName)) throw new ArgumentNullException(nameof(FileName), "FileName must be set before calling GetData");

            return LeadsData;
        }
    }
}
