using System;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Tax.SSNDiagnostics
{
  /// <summary>
  /// COM-visible; the GUID and member order are the contract with COM callers, so they must stay
  /// fixed.
  /// </summary>
  [ComVisible(true)]
  [Guid("c519d088-5687-4e80-87fe-af97fbcf86bc")]
  public interface IPersonData
  {
    /// <summary>
    /// Person role ( primary, spouse or dependent)
    /// </summary>
    PersonRole Role
    {
      get; set;
    }

    /// <summary>
    /// SSN
    /// </summary>
    string SSN
    {
      get; set;
    }

    /// <summary>
    /// Person name
    /// </summary>
    string Name
    {
      get; set;
    }

    /// <summary>
    /// Person last name
    /// </summary>
    string LastName
    {
      get; set;
    }

    /// <summary>
    /// Date of birth
    /// </summary>
    string DateOfBirth
    {
      get; set;
    }
  }
}
