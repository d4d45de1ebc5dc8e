/*
 * Declares the COM-visible contract for creating research links. A client calls Initialize with
 * settings, may pre-authorize publication ids, and then asks for link strings by calculator,
 * client letter, document, home page, chart, partner form or tool.
 */
using System.Runtime.InteropServices;

namespace ELDETEC.Integrations.ResearchAndLearning.Interop
{
    [
        ComVisible(true),
        Guid("eb094cb6-1f37-45a4-b453-484c3cf89df0")
    ]
    public interface IResearchAndLearningBuilder
    {
        void Initialize(IResearchAndLearningSettings settings);

        bool PreAuthorizeAccessToPubId(params int[] pubIds);

        string BuildCalculatorLink(string calculator);

        string BuildClientLetterLink(string productCode);

        string BuildDocumentLink(string publication, string paragraph);

        string BuildResearchHomeLink();

        string BuildSmartChartsLink(string product);

        string BuildTaxPrepPartnerLink(int taxYear, string productId, string form, string line);

        string BuildToolLink(string tool);
    }
}
