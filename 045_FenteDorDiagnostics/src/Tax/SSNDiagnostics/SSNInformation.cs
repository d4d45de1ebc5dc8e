using System;

using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax.SSNDiagnostics
{
  class SSNInformation : ISSNInformation, IDiagnosticLink
  {
    string _ssn;
    int _yearIssuedStart;
    int _yearIssuedEnd;
    string _stateIssued;
    
    string _name;
    string _lastName;

    int _yearBorn;
    
    #region ISSNInformation Members

    /// <summary>
    /// SSN
    /// </summary>
    public string SSN
    {
      get { return _ssn; }
      set { _ssn = value; }
    }

    /// <summary>
    /// Year of issuance start
    /// </summary>
    public int YearIssuedStart
    {
      get { return _yearIssuedStart; }
      set { _yearIssuedStart = value; }
    }

    /// <summary>
    /// Year of issuance end
    /// </summary>
    public int YearIssuedEnd
    {
      get { return _yearIssuedEnd; }
      set { _yearIssuedEnd = value; }
    }

    /// <summary>
    /// State where SSN was issued
    /// </summary>
    public string StateIssued
    {
      get { return _stateIssued; }
      set { _stateIssued = value; }
    }

    /// <summary>
    /// Person name
    /// </summary>
    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }

    /// <summary>
    /// Person last name
    /// </summary>
    public string LastName
    {
      get { return _lastName; }
      set { _lastName = value; }
    }

    /// <summary>
    /// Year of birth
    /// </summary>
    public int YearBorn
    {
      get { return _yearBorn; }
      set { _yearBorn = value; }
    }

    /// <summary>
    /// Values starting with "ITI-N" are treated as pending ITINs and skip the database lookup;
    /// throws if SSN is null.
    /// </summary>
    public bool IsPendingITIN
    {
      get { return _ssn.StartsWith("ITI-N");}
    }

    #endregion
  }
}
