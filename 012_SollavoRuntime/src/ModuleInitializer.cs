namespace Sollavo.Runtime;

using Calculation.Reference;
using Sollavo.Runtime.Reference;
using Structure.Forms.Common;

public static class ModuleInitializer
{
    /// <summary>
    /// Must run before any reference is unparsed, or form-relative naming is not applied.
    /// </summary>
    public static void Run()
    {
        // Add in our reference naming rules extender.
        ReferenceUnparser.RegisterReferenceUnparserExtender<FormsetModelReferenceUnparser>(new FormsetModelReferenceUnparser());

        // We want to set the static FormsetUniformIdAxis static initialiser
        var theMostProminentFormsetUniformIdAxis = FormsetUniformIdAxis.Sheet;
    }
}
