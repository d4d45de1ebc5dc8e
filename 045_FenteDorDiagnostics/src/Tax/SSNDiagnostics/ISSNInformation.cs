using System;
using System.Runtime.InteropServices;

using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax.SSNDiagnostics
{
  [ComVisible(true)]
  [Guid("bc15006b-334e-4f24-b010-d14da7b5d3b0")]
  public interface ISSNInformation : IDiagnosticLink
  {
    /// <summary>
    /// SSN
    /// </summary>
    string SSN
    {
      get;
    }

    /// <summary>
    /// Year of issuance start
    /// </summary>
    int YearIssuedStart
    {
      get;
    }

    /// <summary>
    /// Year of issuance end
    /// </summary>
    int YearIssuedEnd
    {
      get;
    }

    /// <summary>
    /// State where SSN was issued
    /// </summary>
    string StateIssued
    {
      get;
    }

    /// <summary>
    /// Person name
    /// </summary>
    string Name
    {
      get;
    }

    /// <summary>
    /// Person last name
    /// </summary>
    string LastName
    {
      get;
    }

    /// <summary>
    /// Year of birth
    /// </summary>
    int YearBorn
    {
      get;
    }

    /// <summary>
    /// True for pending ITIN placeholders, which have no issuance data.
    /// </summary>
    bool IsPendingITIN
    {
      get;
    }
  }
}
