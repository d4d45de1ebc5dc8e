/*
 * Attribute for classes only that carries a packager type string, which the constructor stores
 * through the settable property; the agency id is a fixed constant.
 */
using System;

namespace Sollavo.Taxes.ElectronicFiling.SubmissionPackager.Core.Attributes
{
  [AttributeUsage(AttributeTargets.Class)]
  public class SubmissionPackagePluginAttribute : Attribute
  {
    private string submissionPackagerType;

    public SubmissionPackagePluginAttribute(string submissionPackagerType)
    {
      SubmissionPackagerType = submissionPackagerType;
    }

    public string SubmissionPackagerType
    {
      get
      {
        return this.submissionPackagerType;
      }
      set
      {
        this.submissionPackagerType = value;
      }
    }

    public string AgencyId
    {
      get
      {
        // Every instance returns this same value, whatever packager type was passed in.
        return "this";
      }
    }
  }
}
