using System;
using System.Linq;
using ELDETEC.Integrations.ResearchAndLearning.Interop;

namespace DesktopHost
{
    /// <summary>
    /// Research links: each command reads settings.txt (UserName=, Password=, IpAddress= lines),
    /// creates ResearchAndLearningSettings and ResearchAndLearning as the desktop program does,
    /// initializes it and prints the link it builds. The OneId stand-in must listen at the OneIdUrl
    /// setting (stubs/OneIdService: mono OneIdService.exe 8750 preparer01:research-pass:101,102).
    /// </summary>
    public static class ResearchAndLearningCommands
    {
        static IResearchAndLearningBuilder Open(string settingsFile)
        {
            var settings = new ResearchAndLearningSettings();
            foreach (var pair in Program.Pairs(settingsFile))
                Program.Set(typeof(ResearchAndLearningSettings), settings, pair.Key, pair.Value);
            IResearchAndLearningBuilder builder = new ResearchAndLearning();
            builder.Initialize(settings);
            return builder;
        }

        static int Print(string link)
        {
            Console.WriteLine(link);
            return 0;
        }

        /// <summary>ResearchHomeLink settings.txt</summary>
        public static int ResearchHomeLink(string[] args) => Print(Open(args[0]).BuildResearchHomeLink());

        /// <summary>CalculatorLink settings.txt calculator</summary>
        public static int CalculatorLink(string[] args) => Print(Open(args[0]).BuildCalculatorLink(args[1]));

        /// <summary>ClientLetterLink settings.txt productCode</summary>
        public static int ClientLetterLink(string[] args) => Print(Open(args[0]).BuildClientLetterLink(args[1]));

        /// <summary>DocumentLink settings.txt publication paragraph</summary>
        public static int DocumentLink(string[] args) => Print(Open(args[0]).BuildDocumentLink(args[1], args[2]));

        /// <summary>SmartChartsLink settings.txt product</summary>
        public static int SmartChartsLink(string[] args) => Print(Open(args[0]).BuildSmartChartsLink(args[1]));

        /// <summary>TaxPrepPartnerLink settings.txt taxYear productId form line</summary>
        public static int TaxPrepPartnerLink(string[] args) => Print(Open(args[0]).BuildTaxPrepPartnerLink(int.Parse(args[1]), args[2], args[3], args[4]));

        /// <summary>ToolLink settings.txt tool</summary>
        public static int ToolLink(string[] args) => Print(Open(args[0]).BuildToolLink(args[1]));

        /// <summary>PreAuthorizePubIds settings.txt pubId...: prints True when the user may read every publication.</summary>
        public static int PreAuthorizePubIds(string[] args)
        {
            var allowed = Open(args[0]).PreAuthorizeAccessToPubId(args.Skip(1).Select(int.Parse).ToArray());
            Console.WriteLine(allowed);
            return allowed ? 0 : 1;
        }
    }
}
