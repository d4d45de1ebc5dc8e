/*
 * Binder diagnostic step that checks every person's SSN against an issuance database and against
 * the other roles in the binder, posting results to the binder context. InternalPerform checks
 * once that the database is available, then visits each person. For a person with a non-empty SSN,
 * GetSSNInformation gathers the issuance state and years plus the birth year. An information
 * result is added, four issuance checks follow, and the role cross-check comes last. A birth year
 * of 0 stands for a missing or unparsable date and decides which consistency warning appears.
 */
using System;
using System.Globalization;

using FenteDor.Diagnostics.Core;
using FenteDor.Taxes.ElectronicFiling;

namespace FenteDor.Diagnostics.Tax
{
	internal class SSNDiagnostics : BinderDiagnosticStep
	{
		internal SSNDiagnostics( BinderDiagnosticsContext binderContext )
			:
			base( binderContext )
		{
		}

		protected internal SSNDiagnostics( BinderDiagnosticsContext binderContext, Predicate predicate )
			:
			base( binderContext, predicate )
		{
		}

		private SSNInformation GetSSNInformation( IPersonData person )
		{
			// Get SSN issuance data from database:
			SSNInformation ssnInformation = new SSNInformation();

			// Dashes are stripped only for the lookup. The stored SSN keeps its original form, so
			// messages show it as entered.
			SSNDatabase.GetSSNInformation( person.SSN.Replace( "-", string.Empty ),
				out string stateIssued, out int yearIssuedStart, out int yearIssuedEnd );

			ssnInformation.SSN            = person.SSN;
			ssnInformation.YearIssuedStart = yearIssuedStart;
			ssnInformation.YearIssuedEnd  = yearIssuedEnd;
			ssnInformation.StateIssued     = stateIssued;
			ssnInformation.Name           = person.Name;
			ssnInformation.LastName       = person.LastName;

			// Null, empty or unparsable dates all give YearBorn 0. Parsing uses the current
			// culture, so "03/04/1980" is read month-first or day-first depending on the machine's
			// settings.
			if( person.DateOfBirth == null || person.DateOfBirth.Length == 0 )
				ssnInformation.YearBorn = 0;
			else
			{
				try
				{
					DateTime dateOfBird = Convert.ToDateTime( person.DateOfBirth, CultureInfo.CurrentCulture );
					ssnInformation.YearBorn = dateOfBird.Year;
				}

				catch( FormatException )
				{
					ssnInformation.YearBorn = 0;
				}
			}

			return ssnInformation;
		}


		private void CheckDateOfBirth( SSNInformation ssnInformation )
		{
			if( ssnInformation.YearBorn == 0 )
			{
				BinderContext.AddMessage(ResultType.SSNWarning,
						string.Format( CultureInfo.InvariantCulture,
						DiagnosticMessages.SSNDateOfBirthMissing, ssnInformation.SSN ) );
			}
		}

		private void CheckSSNIssuanceYear( SSNInformation ssnInformation )
		{
			if( ssnInformation.YearIssuedStart == 0 )
			{
				BinderContext.AddMessage(ResultType.SSNWarning,
					string.Format( CultureInfo.InvariantCulture,
					DiagnosticMessages.SSNYearMissing, ssnInformation.SSN ) );
			}
		}

		private void CheckSSNIssuanceState( SSNInformation ssnInformation )
		{
			if( ssnInformation.StateIssued.Length == 0 )
			{
				BinderContext.AddMessage(ResultType.SSNWarning,
						string.Format( CultureInfo.InvariantCulture,
						DiagnosticMessages.SSNStateMissing, ssnInformation.SSN ) );
			}
		}

		private bool SSNIsIssuedBeforeYearOfBirth( SSNInformation ssnInformation )
		{
			// Fires when the birth year is later than the last issuance year, e.g. born 1990 with
			// issuance ending 1985.
			return ssnInformation.YearBorn > ssnInformation.YearIssuedEnd;
		}

		/// <summary>
		/// The period is invalid when its end is 0 or lies before its start, for example start 1990
		/// and end 1985.
		/// </summary>
		private bool WrongSSNIssuancePeriod( SSNInformation ssnInformation )
		{
			return ssnInformation.YearIssuedEnd == 0 || ssnInformation.YearIssuedEnd < ssnInformation.YearIssuedStart;
		}

		/// <summary>
		/// Only one of three warnings can come from here. An invalid period gives the no-period
		/// warning. Otherwise, a birth year or start year of 0 gives the no-consistency-check
		/// warning. When both are known, the wrong-year warning appears only if the person was born
		/// after the period ended.
		/// </summary>
		private void CheckYearOfBirthAndSSNIssuanceYearConsistency( SSNInformation ssnInformation )
		{
			if( WrongSSNIssuancePeriod( ssnInformation ) )
			{
				BinderContext.AddMessage(ResultType.SSNWarning,
					string.Format( CultureInfo.InvariantCulture,
					DiagnosticMessages.SSNNoIssuancePeriod, ssnInformation.SSN ) );
			}
			else
			{
				if( ssnInformation.YearBorn != 0 && ssnInformation.YearIssuedStart != 0 )
				{
					if( SSNIsIssuedBeforeYearOfBirth( ssnInformation ) )
					{
						BinderContext.AddMessage(ResultType.SSNWarning,
							string.Format( CultureInfo.InvariantCulture,
							DiagnosticMessages.SSNWrongIssuanceYear,
							ssnInformation.YearIssuedStart, ssnInformation.SSN, ssnInformation.YearBorn ) );
					}
				}
				else
				{
					BinderContext.AddMessage(ResultType.SSNWarning,
						string.Format( CultureInfo.InvariantCulture,
						DiagnosticMessages.SSNNoConsistencyCheck,
						ssnInformation.SSN ) );
				}
			}
		}
		/// <summary>
		/// The mediator is asked whether the SSN appears as a spouse. The person's own role and the
		/// mediator's non-empty answer both go into the warning text.
		/// </summary>
		private void CheckIfAppearsAsSpouse( PersonRole role, string ssn )
		{
			string checkResult = BinderContext.BinderMediator.CrossCheckTIN( PersonRole.Spouse, ssn );

			if( checkResult != null && checkResult.Length > 0 )
			{
				BinderContext.AddMessage(ResultType.SSNWarning,
					string.Format( CultureInfo.InvariantCulture, DiagnosticMessages.SSNAsSpouse, role, ssn, checkResult ) );
			}
		}

		private void CheckIfAppearsAsPrimary( PersonRole role, string ssn )
		{
			string checkResult = BinderContext.BinderMediator.CrossCheckTIN( PersonRole.Primary, ssn );

			if( checkResult != null && checkResult.Length > 0 )
			{
				BinderContext.AddMessage(ResultType.SSNWarning,
					string.Format( CultureInfo.InvariantCulture, DiagnosticMessages.SSNAsPrimary, role, ssn, checkResult ) );
			}
		}

		private void CheckIfAppearsAsDependent( PersonRole role, string ssn )
		{
			string checkResult = BinderContext.BinderMediator.CrossCheckTIN( PersonRole.Dependent, ssn );

			if( checkResult != null && checkResult.Length > 0 )
			{
				BinderContext.AddMessage(ResultType.SSNWarning,
					string.Format( CultureInfo.InvariantCulture, DiagnosticMessages.SSNAsDependent, role, ssn, checkResult ) );
			}
		}

		private void CrossCheckSSN( IPersonData person )
		{
			// Each of the three roles is checked against the other two. Any other role is skipped,
			// and so is the whole check when the mediator cannot cross-check.
			if( BinderContext.BinderMediator.CanCrossCheckTIN )
			{
				if( person.Role == PersonRole.Primary )
				{
					CheckIfAppearsAsSpouse( person.Role, person.SSN );
					CheckIfAppearsAsDependent( person.Role, person.SSN );
				}
				else if( person.Role == PersonRole.Spouse )
				{
					CheckIfAppearsAsPrimary( person.Role, person.SSN );
					CheckIfAppearsAsDependent( person.Role, person.SSN );
				}
				else if( person.Role == PersonRole.Dependent )
				{
					CheckIfAppearsAsPrimary( person.Role, person.SSN );
					CheckIfAppearsAsSpouse( person.Role, person.SSN );
				}
			}
		}

		private void CheckPersonData( IPersonData person )
		{
			if( person.SSN != null && person.SSN.Length > 0 )
			{
				SSNInformation  ssnInformation = GetSSNInformation( person );

				// The information result is added ahead of the warnings, so each person's results
				// begin with it.
				BinderContext.AddMessage( ResultType.SSNInformation, ssnInformation );

				CheckDateOfBirth( ssnInformation );
				CheckSSNIssuanceYear( ssnInformation );
				CheckSSNIssuanceState( ssnInformation );
				CheckYearOfBirthAndSSNIssuanceYearConsistency( ssnInformation );

				CrossCheckSSN( person );
			}
		}

		protected internal override void InternalPerform()
		{
			// When the database is unavailable, a single warning covers the whole binder, and no
			// per-person checks run, cross-checks included.
			if( SSNDatabase.IsDatabaseAvailable )
			{
				IPersonsCollection persons = BinderContext.BinderMediator.Persons;

				for( int i = 0; i < persons.Count; i++ )
					CheckPersonData( persons[i] );
			}
			else
				BinderContext.AddMessage(ResultType.SSNWarning, DiagnosticMessages.SSNDiagnosticsNotAvailable );
		}
	}
}
