/*
 * Runs SSN checks for each person the binder mediator exposes and adds the results as
 * binder-context messages. InternalPerform first requires SSNDatabase.IsDatabaseAvailable; if the
 * database is missing, it adds one warning and checks nothing. For every person with a non-empty
 * SSN, CheckPersonData builds an SSNInformation with birth year, issuance years and state, and
 * posts it. It then adds warnings for missing data and birth-year inconsistencies, and, when the
 * mediator allows it, for the same SSN appearing under another PersonRole.
 */
using System;
using System.Globalization;

using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax.SSNDiagnostics
{
  [System.Runtime.InteropServices.ComVisible(true)]
  [System.Runtime.InteropServices.GuidAttribute("c322baad-6ce6-433c-902b-092ed29965c6")]
  public enum PersonRole
  {
    None,
    Primary,
    Spouse,
    Dependent
  }

  class SSNDiagnosticsStep : BinderDiagnosticStep
  {
    internal SSNDiagnosticsStep(TaxBinderDiagnosticContext binderContext)
      : base(binderContext)
    {
    }

    protected internal SSNDiagnosticsStep(TaxBinderDiagnosticContext binderContext, Predicate<TaxBinderDiagnosticContext> predicate) :
        base(binderContext, predicate)
    {
    }

    /// <summary>
    /// Birth year is 0 when the date is empty or fails to parse. Pending ITINs skip the database
    /// and get years 0 and an empty state, so the missing-year and missing-state warnings still
    /// fire for them.
    /// </summary>
    static SSNInformation GetSSNInformation(IPersonData person)
    {
      SSNInformation ssnInformation = new SSNInformation();

      ssnInformation.SSN = person.SSN;
      ssnInformation.Name = person.Name;
      ssnInformation.LastName = person.LastName;

      if (person.DateOfBirth == null ||person.DateOfBirth.Length == 0)
        ssnInformation.YearBorn = 0;
      else
      {
        try
        {
          // The date is parsed in the current culture, so day and month order follows the running
          // thread's culture. Only FormatException is caught.
          DateTime dateOfBirth = Convert.ToDateTime(person.DateOfBirth, CultureInfo.CurrentCulture);
          ssnInformation.YearBorn = dateOfBirth.Year;
        }
        catch (FormatException)
        {
          ssnInformation.YearBorn = 0;
        }
      }

      if (ssnInformation.IsPendingITIN)
      {
        ssnInformation.YearIssuedStart = 0;
        ssnInformation.YearIssuedEnd = 0;
        ssnInformation.StateIssued = "";
        return ssnInformation;
      }

      string state;
      int startYear;
      int endYear;
      
      // Dashes are removed so that "123-45-6789" arrives as nine digits. The boolean result is
      // ignored; whatever out values the lookup left, such as years of 0, become warnings in the
      // checks that follow.
      SSNDatabase.GetSSNInformation(person.SSN.Replace("-",string.Empty),out state, out startYear, out endYear);
     
      ssnInformation.YearIssuedStart = startYear;
      ssnInformation.YearIssuedEnd = endYear;
      ssnInformation.StateIssued = state;
      
      return ssnInformation;
    }

    private void CheckDateOfBirth(ISSNInformation ssnInformation)
    {
      if (ssnInformation.YearBorn == 0)
        BinderContext.AddMessage(MessageType.SSNWarning, string.Format(CultureInfo.InvariantCulture, DiagnosticMessages.SSNDateOfBirthMissing, ssnInformation.SSN));
    }

    private void CheckSSNIssuanceYear(ISSNInformation ssnInformation)
    {
      if (ssnInformation.YearIssuedStart == 0)
        BinderContext.AddMessage(MessageType.SSNWarning, string.Format(CultureInfo.InvariantCulture, DiagnosticMessages.SSNYearMissing, ssnInformation.SSN));
    }

    private void CheckSSNIssuanceState(ISSNInformation ssnInformation)
    {
      if (ssnInformation.StateIssued.Length == 0)
        BinderContext.AddMessage(MessageType.SSNWarning, string.Format(CultureInfo.InvariantCulture, DiagnosticMessages.SSNStateMissing, ssnInformation.SSN));
    }

    /// <summary>
    /// True only when both ends of the issuance range fall before the birth year. With a birth year
    /// of 1980, a range of 1962–1963 returns true and a range of 1975–1985 returns false.
    /// </summary>
    private static bool SSNIsIssuedBeforeYearOfBirth(ISSNInformation ssnInformation)
    {
      return ssnInformation.YearIssuedStart < ssnInformation.YearBorn && ssnInformation.YearIssuedEnd < ssnInformation.YearBorn;
    }

    /// <summary>
    /// An end year of 0 means the lookup found no issuance period.
    /// </summary>
    private static bool WrongSSNIssuancePeriod(ISSNInformation ssnInformation)
    {
      return ssnInformation.YearIssuedEnd == 0 || ssnInformation.YearIssuedEnd < ssnInformation.YearIssuedStart;
    }
    /// <summary>
    /// Pending ITINs are skipped. A missing period produces one warning and stops. Otherwise the
    /// years are compared only when both the birth year and the start year are known; if either is
    /// missing, a no-consistency-check warning is added instead.
    /// </summary>
    private void CheckYearOfBirthAndSSNIssuanceYearConsistency(ISSNInformation ssnInformation)
    {
      if (ssnInformation.IsPendingITIN)
        return;

      if (WrongSSNIssuancePeriod(ssnInformation))
      {
        BinderContext.AddMessage(MessageType.SSNWarning,
          string.Format(CultureInfo.InvariantCulture, DiagnosticMessages.SSNNoIssuancePeriod, ssnInformation.SSN));
        return;
      }

      if (ssnInformation.YearBorn != 0 && ssnInformation.YearIssuedStart != 0)
      {
        if (SSNIsIssuedBeforeYearOfBirth(ssnInformation))
          BinderContext.AddMessage(MessageType.SSNWarning,
            string.Format(CultureInfo.InvariantCulture, DiagnosticMessages.SSNWrongIssuanceYear,
            ssnInformation.YearIssuedStart, ssnInformation.SSN, ssnInformation.YearBorn));
      }
      else
      {
        BinderContext.AddMessage(MessageType.SSNWarning,
          string.Format(CultureInfo.InvariantCulture, DiagnosticMessages.SSNNoConsistencyCheck, ssnInformation.SSN));
      }
    }

    /// <summary>
    /// A non-empty CrossCheckTIN result means the SSN also appears in the queried role. That result
    /// goes into the message together with the person's own role and SSN.
    /// </summary>
    private void CheckIfAppearsAsSpouse(PersonRole role, string ssn)
    {
      string result = BinderContext.BinderMediator.CrossCheckTIN(PersonRole.Spouse, ssn);
      if (result != null && result.Length > 0)
        BinderContext.AddMessage(MessageType.SSNWarning, string.Format(CultureInfo.InvariantCulture,
          DiagnosticMessages.SSNAsSpouse, role, ssn, result));
    }

    private void CheckIfAppearsAsPrimary(PersonRole role, string ssn)
    {
      string result = BinderContext.BinderMediator.CrossCheckTIN(PersonRole.Primary, ssn);
      if (result != null && result.Length > 0)
        BinderContext.AddMessage(MessageType.SSNWarning, string.Format(CultureInfo.InvariantCulture,
          DiagnosticMessages.SSNAsPrimary, role, ssn, result));
    }

    private void CheckIfAppearsAsDependent(PersonRole role, string ssn)
    {
      string result = BinderContext.BinderMediator.CrossCheckTIN(PersonRole.Dependent, ssn);
      if (result != null && result.Length > 0)
        BinderContext.AddMessage(MessageType.SSNWarning, string.Format(CultureInfo.InvariantCulture,
          DiagnosticMessages.SSNAsDependent, role, ssn, result));
    }

    /// <summary>
    /// Each role is checked against the other two, and role None checks nothing. The whole check is
    /// skipped when the mediator cannot cross-check.
    /// </summary>
    private void CrossCheckSSN(IPersonData person)
    {
      if (!BinderContext.BinderMediator.CanCrossCheckTIN)
        return;

      if (person.Role == PersonRole.Primary)
      {
        CheckIfAppearsAsSpouse(person.Role, person.SSN);
        CheckIfAppearsAsDependent(person.Role, person.SSN);
      }
      else if (person.Role == PersonRole.Spouse)
      {
        CheckIfAppearsAsPrimary(person.Role, person.SSN);
        CheckIfAppearsAsDependent(person.Role, person.SSN);
      }
      else if (person.Role == PersonRole.Dependent)
      {
        CheckIfAppearsAsPrimary(person.Role, person.SSN);
        CheckIfAppearsAsSpouse(person.Role, person.SSN);
      }
    }

    /// <summary>
    /// A person without an SSN produces no messages at all. The information message is always added
    /// before any warnings about the same person.
    /// </summary>
    private void CheckPersonData(IPersonData person)
    {
      if (person.SSN == null || person.SSN.Length <= 0)
        return;

      SSNInformation ssnInformation = GetSSNInformation(person);

      BinderContext.AddMessage(MessageType.SSNInformation, ssnInformation);
      
      CheckDateOfBirth(ssnInformation);
      CheckSSNIssuanceYear(ssnInformation);
      CheckSSNIssuanceState(ssnInformation);
      CheckYearOfBirthAndSSNIssuanceYearConsistency(ssnInformation);

      CrossCheckSSN(person);
    }

    /// <summary>
    /// A null Persons collection produces no messages.
    /// </summary>
    protected internal override void InternalPerform()
		{
      if (SSNDatabase.IsDatabaseAvailable)
      {
        IPersonsCollection persons = BinderContext.BinderMediator.Persons;
        
        if (persons != null)
        {
          for (int i = 0; i < persons.Count; i++)
          {
            CheckPersonData(persons[i]);
          }
        }
      }
      else
      {
        BinderContext.AddMessage(MessageType.SSNWarning,DiagnosticMessages.SSNDiagnosticsNotAvailable);
      }
		}
  }
}
