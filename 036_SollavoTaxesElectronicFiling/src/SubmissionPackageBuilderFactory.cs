/*
 * Creates SubmissionPackageBuilder instances for COM clients, either with the default
 * ZipArchiveBuilder or with a caller-supplied archive builder that must be non-null.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.ElectronicFiling.ZipArchiver;

namespace Sollavo.Taxes.ElectronicFiling
{
  [ClassInterface(ClassInterfaceType.AutoDual)]
  [ComVisible(true)]
  [Guid("12D70128-697F-3526-A459-866A4BE38C59")]
  public class SubmissionPackageBuilderFactory
  {
    public SubmissionPackageBuilder CreateSubmissionPackage()
    {
      return new SubmissionPackageBuilder();
    }

    public SubmissionPackageBuilder CreateSubmissionPackage(IZipArchiveBuilder archiveBuilder)
    {
      return new SubmissionPackageBuilder(archiveBuilder);
    }
  }
}
