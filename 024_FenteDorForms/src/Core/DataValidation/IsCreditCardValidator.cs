/*
 * Checks a credit card number with the Luhn checksum. Every character but the last is summed from
 * the right end, with alternate digits doubled, and the last character must equal the computed
 * check digit. Inputs of ten or fewer characters fail, and any failure adds a message naming the
 * value.
 */
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core.DataValidation
{
	[DataValidator("IsCreditCard")]
	internal class IsCreditCardValidator : Validator
	{
		#region Overrides

		protected override bool DoValidation(object target, ValidationResult context)
		{
			bool result = false;

			string creditCardNumber = (string)target;

			int sum = 0;
			int cardDigit = 0;

			if (creditCardNumber.Length > 10)
			{
				for (int index = 0; index < creditCardNumber.Length - 1; index++)
				{
					char test = creditCardNumber[index];
					if (char.IsNumber(test))
					{
						cardDigit = (int)char.GetNumericValue(creditCardNumber[index]);

						// Position is counted in characters from the right end, non-digits
						// included. The last character is position 1, so the character just before
						// it is doubled.
						bool isOddPosition = ((creditCardNumber.Length - index) % 2) != 0;
						if (isOddPosition)
						{
							sum += cardDigit;
						}
						else
						{
							cardDigit *= 2;
							if (cardDigit >= 10)
							{
								// Adds the digit sum of the doubled value, so a 9 doubled to 18
								// contributes 1 + 8 = 9.
								sum += 1 + (cardDigit - 10);
							}
							else
							{
								sum += cardDigit;
							}
						}
					}
				}

				int checkDigit = (int)char.GetNumericValue(creditCardNumber[creditCardNumber.Length - 1]);
				// For 79927398713 the sum is 67, giving 10 - 7 = 3, which matches the final 3. A
				// sum ending in 0 gives 10, which is mapped to 0 below. A non-digit final
				// character yields -1 and never matches.
				int calculatedCheckDigit = 10 - (sum % 10);

				if (calculatedCheckDigit == 10)
				{
					calculatedCheckDigit = 0;
				}
				result = calculatedCheckDigit == checkDigit;
			}

			if (!result)
			{
				context.InsertMessage("{0} is an invalid credit card number", target);
			}
			return result;
		}

		#endregion Overrides
	}
}
