namespace DesktopHost
{
    /// <summary>
    /// The CA individual plug-in (CA.Individual.Default.Submission.dll) is not created by the
    /// desktop program: the packager loads it from Control/MeF/Packager/Plugins. Its job runs
    /// through 037's command: SubmissionPackage examples/036_SollavoTaxesElectronicFiling/ca-individual.xml.
    /// </summary>
    public static class CaIndividualDefaultCommands
    {
    }
}
