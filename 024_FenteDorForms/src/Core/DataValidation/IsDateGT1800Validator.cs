/*
 * Rejects dates whose year is before 1800; year 1800 itself passes. The target may be a DateTime
 * or a string, which is parsed with the invariant culture. An unparseable string fails, and the
 * full exception text becomes the message.
 */
using System;
using System.Globalization;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core.DataValidation
{
	[DataValidator("IsDateGT1800")]
	internal class IsDateGT1800Validator : Validator
	{
		#region Private Methods

		private static DateTime ConvertToDate(object target)
		{
			if (target is DateTime)
			{
				return (DateTime)target;
			}
			else
			{
				string sTargetDate = (string)target;

				// A target of any other type fails this cast with InvalidCastException, which
				// DoValidation does not catch.
				return System.DateTime.Parse(sTargetDate, CultureInfo.InvariantCulture);
			}
		}

		#endregion // Private Methods

		#region Overrides

		protected override void DoInitialization()
		{
		}

		protected override bool DoValidation(object target, ValidationResult context)
		{
			bool result = true;
			try
			{
				DateTime targetDate = ConvertToDate(target);

				if (targetDate.Year < 1800)
				{
					context.InsertMessage("The value {0} entered must have a year greater than 1800.", target);
					result = false;
				}
			}
			catch (FormatException e)
			{
				result = false;
				context.InsertMessage(e.ToString());
			}
			return result;
		}

		#endregion // Overrides
	}
}
