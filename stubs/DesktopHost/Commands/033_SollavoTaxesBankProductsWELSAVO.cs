using System;
using System.IO;
using System.Linq;
using Sollavo.Taxes.BankProducts.WELSAVO;

namespace DesktopHost
{
    public static class WelsavoCommands
    {
        /// <summary>OpenCardAccount account.txt SvcReqConfig.xml: account.txt holds Ennnnnn=value lines of ICBNewAccount.</summary>
        public static int OpenCardAccount(string[] args)
        {
            var account = new CBNewAccount();
            foreach (var line in File.ReadAllLines(args[0]).Where(l => l.Contains("=")))
            {
                var pair = line.Split(new[] { '=' }, 2);
                typeof(ICBNewAccount).GetProperty(pair[0].Trim()).SetValue(account, pair[1].Trim(), null);
            }
            IFCProcessor processor = new FCProcessor();
            ICBRequestResponse response = processor.BuildAndSendRequest(account, args[1]);
            Console.WriteLine("EnvelopeStatus: " + response.EnvelopeStatus);
            Console.WriteLine("SvcStatus: " + response.SvcStatus);
            Console.WriteLine("MsgStatus: " + response.MsgStatus);
            Console.WriteLine("DDAAccountNumber: " + response.DDAAccountNumber);
            foreach (var error in response.Errors)
                Console.WriteLine("Error: " + error.ApplicationId + " " + error.ErrorNumber + " " + error.ElementTag + ": " + error.ErrorText);
            return response.SvcStatus == ReturnCode.MB_SUCCESS ? 0 : 1;
        }
    }
}
