using System;
using Sollavo.Taxes.BankProducts.ZennoRo;

namespace DesktopHost
{
    public static class ZennoRoCommands
    {
        /// <summary>LookupDebt debtfile ssn1 ssn2: the SSNs are hashed by the part and searched in the file.</summary>
        public static int LookupDebt(string[] args)
        {
            IDebtLookup lookup = new DebtLookup();
            string error = string.Empty;
            int result = lookup.LookupDebt(args[0], args[1], args[2], ref error);
            Console.WriteLine((DebtLookupResult)result + (error.Length > 0 ? ": " + error : ""));
            return 0;
        }
    }
}
