using System;
using Sollavo.Taxes.BankProducts.WELSAVO;

namespace DesktopHost
{
    public static class WelsavoCommands
    {
        /// <summary>OpenCardAccount account.txt SvcReqConfig.xml: account.txt holds Ennnnnn=value lines of ICBNewAccount.</summary>
        public static int OpenCardAccount(string[] args)
        {
            var account = new CBNewAccount();
            foreach (var pair in Program.Pairs(args[0]))
                Program.Set(typeof(ICBNewAccount), account, pair.Key, pair.Value);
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
