using System;
using System.Text.RegularExpressions;
using LorviLin;
using FenteDor.LorviLin.Interview.Properties;

namespace FenteDor.LorviLin.Interview.Logic.Validation
{
    /// <summary>
    /// LorviLin Text Validation methods.
    /// </summary>

    public static class TWIValidate
    {
        /// <summary>
        /// Validates a Date for an approriate format.
        /// </summary>
        /// <param name="date">Date string to validate.</param>
        /// <param name="format">the format to validate against.</param>
        /// <returns>true or false depending upon validation.</returns>
        public static bool isValidOrBlankDate(string date, string format)
        {
            // This exact text is what a date field holds when nothing has been typed, so it counts
            // as valid. Any other partial entry goes on to the parse and fails.
            if (date == "  /  /")
            {
                return true;
            }
            return isValidDate(date, format);
        }
        /// <summary>
        /// Validates a string date.
        /// </summary>
        /// <param name="date">A string, must be a valid date.</param>
        /// <returns>true or false dependent upon validation.</returns>
        public static bool isValidDate(string date, string format)
        {
            try
            {
                // ParseExact has to match the format exactly under en-US rules. For example, with
                // "MM/dd/yyyy", "2/5/2020" fails and "02/05/2020" passes.
                DateTime dt = DateTime.ParseExact(date, format, new System.Globalization.CultureInfo("en-US"));
                // Dates equal to DateTime.MinValue or MaxValue are rejected as well as unparsable
                // text.
                if (dt <= DateTime.MinValue || dt >= DateTime.MaxValue)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Validates a string date.
        /// </summary>
        /// <param name="date">A string, must be a valid date.</param>
        /// <returns>true or false dependent upon validation.</returns>
        public static bool isValidDate(DateTime date)
        {
            if (date <= DateTime.MinValue || date >= DateTime.MaxValue)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Validates a e-mail Address.
        /// </summary>
        /// <param name="emailAddress">The e-mail address to validate.</param>
        /// <returns>True if the email address is valid, false if it's not.</returns>
        public static bool isValidEmailAddress(string emailAddress)
        {
            // A null address throws here, because Trim is called before any check.
            emailAddress = emailAddress.Trim();
            if (!(emailAddress.Contains("@")) || !(emailAddress.Contains(".")) || emailAddress.Contains(" "))
            {
                return false;
            }

            string[] temp = emailAddress.Split(Convert.ToChar("@"));
            if (temp[temp.Length - 1].Length < 3 || !(temp[temp.Length - 1].Contains(".")))
            {
                return false;
            }
            // Exactly one '@' is allowed, and the local part must not be empty.
            if (temp.Length != 2 || temp[0].Equals(""))
            {
                return false;
            }
            if (temp[temp.Length - 1].StartsWith(Convert.ToChar(".").ToString()))
            {
                return false;
            }
            temp = emailAddress.Split(Convert.ToChar("."));
            if (temp[temp.Length - 1].Equals(""))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Validates EIN Entered.
        /// </summary>
        /// <param name="ein">EIN entered by the user.</param>
        /// <returns>True if EIN was validated and false if it was not.</returns>
        public static bool isValidEIN(string ein)
        {
            // An EIN is invalid if any one of the following conditions are true:
            // 1.  The EIN is not 10 characters
            // 2.  The EIN is not two digits, a dash and seven digits
            // 3.  The EIN has an invalid prefix (first two digits)

            // Check if the EIN is not 10 characters.
            if (ein.Length != 10)
            {
                // Only the form NN-NNNNNNN is accepted, so the dash is required and the length is
                // exactly 10. A null value throws here.
                return false;
            }
            // Check if the EIN has an invalid prefex.
            if (ein.Substring(0, 2).Equals("00"))
            {
                // A prefix of "00" is rejected even though the pattern below would accept it.
                return false;
            }

            if (!Regex.IsMatch(ein, "^[0-9]{2}-[0-9]{7}$"))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Checks to see if a SSN is valid
        /// </summary>
        /// <param name="ssn">The SSN to Validate.</param>
        /// <returns>True if social is valid false if not.</returns>
        /// <remarks>
        ///    A valid SSN consists of nine characters. Values starting with 'ITIN' are accepted;
        ///    otherwise all characters must be digits and not all the same digit.
        ///    Any SSN with '00' in the middle two (2) digits is rejected.
        /// </remarks>
        public static bool isValidSSN(string ssn)
        {
            // A null value throws here. Any length other than 9 is rejected, so dashed input like
            // 123-45-6789 fails.
            if (ssn.Length != 9) { return false; }

            char[] ssnArray = ssn.ToCharArray();
            // The middle-group check runs before the ITIN check, so it also applies to values that
            // start with "ITIN".
            if (ssnArray[3] == '0' && ssnArray[4] == '0') { return false; }

            // A value that starts with "ITIN" in any case is accepted with no further checks on
            // its last five characters.
            if (!ssn.Substring(0, 4).ToUpper().Equals("ITIN"))
            {
                int[] valInt = new int[ssn.Length];
                for (int i = 0; i < ssn.Length; i++)
                {
                    try
                    {
                        valInt[i] = int.Parse(ssnArray[i].ToString());
                    }
                    catch
                    {
                        return false;
                    }
                }
                // The count is of positions 1 to 8 that equal the first digit. A count of 8 means
                // all nine digits are the same, for example 111111111, which is rejected.
                int count = 0;
                for (int i = 1; i < ssn.Length; i++)
                {
                    if (valInt[0] == valInt[i])
                    {
                        count++;
                    }
                }
                if (count == ssn.Length - 1)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Validates a Phone Number
        /// </summary>
        /// <param name="phoneNumber">Phone Number to Validate</param>
        /// <returns>true or false depending on if the phone number is valid</returns>
        public static bool isValidPhoneNumber(string phoneNumber)
        {
            // Check if phone number is 10 digits
            if (phoneNumber.Length != 10)
            {
                // Exactly 10 digits are required, with no dashes. A null value throws here.
                return false;
            }

            // Check if the phone number is digits
            char[] phoneArray = phoneNumber.ToCharArray();

            // Create an array that holds the int values of all the chars.
            int[] valInt = new int[phoneNumber.Length];
            for (int i = 0; i < phoneNumber.Length; i++)
            {
                try
                {
                    valInt[i] = int.Parse(phoneArray[i].ToString());
                }
                catch
                {
                    return false;
                }
            }

            int count = 0;
            for (int i = 1; i < phoneNumber.Length; i++)
            {
                if (valInt[0] == valInt[i])
                {
                    count++;
                }
            }
            // Ten copies of the same digit are rejected, for example 5555555555.
            if (count == phoneNumber.Length - 1)
            {
                return false;
            }

            // Numbers whose first digit is 0 or 1 are rejected.
            if (phoneNumber.StartsWith("0"))
            {
                return false;
            }
            if (phoneNumber.StartsWith("1"))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Validates a 9 digit zip code.
        /// </summary>
        /// <param name="zipCode">Zip Code to check</param>
        /// <returns>True if valid, False if not.</returns>
        public static bool isValidZipCode9(string zipCode)
        {
            if (zipCode.Length != 9) { return false; }

            for (int i = 0; i < zipCode.Length; i++)
            {
                // Char.IsNumber also accepts Unicode numeric characters outside 0 to 9.
                if (!Char.IsNumber(zipCode, i))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Validates Zip5
        /// </summary>
        /// <param name="zipCode">Zip Code to check</param>
        /// <returns>True if valid, False if not.</returns>
        public static bool isValidZip5(string zipCode)
        {
            if (zipCode.Length != 5) { return false; }
            try
            {
                // int.Parse allows a leading sign, so "-1234" has five characters and passes this
                // check.
                int.Parse(zipCode);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Validates that the spouse's year of death lies within the 2 years before the tax year.
        /// </summary>
        /// <param name="year">Year to validate.</param>
        /// <returns>true or false depending upon validation.</returns>
        public static bool isValidQWSpouseDeathYear(string year)
        {
            try
            {
                // Any parse failure, including a negative value or text, returns false.
                UInt16 year1 = Convert.ToUInt16(year);
                UInt16 year2 = Convert.ToUInt16(Settings.Default.FourDigitYear);
                // The subtraction is done as int, so a year after the tax year gives a negative
                // result and fails. For example, with tax year 2020, only 2018 and 2019 pass.
                if (year2 - year1 > 0 && year2 - year1 <= 2)
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Validates whether the passed value is a valid decimal
        /// </summary>
        /// <param name="value">string representing the value to test</param>
        /// <returns>Whether the argument represented a valid decimal string</returns>
        public static bool isValidNumber(string value)
        {
            try
            {
                // Convert.ToDecimal uses the current culture, so the accepted separators depend on
                // the machine. A null value converts to 0 and counts as valid.
                Convert.ToDecimal(value);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Validates Decimal Entries
        /// </summary>
        /// <param name="inputValue">The amount to validate</param>
        /// <returns>True if Valid, False if not.</returns>
        public static bool IsValidCurrency(string inputValue)
        {
            return (string.IsNullOrEmpty(inputValue) || isValidNumber(inputValue));
        }
        /// <summary>
        /// Checks to see if an input String is valid for a certain textbox context.
        /// </summary>
        /// <param name="inputString">The user input</param>
        /// <param name="context">The textbox context to check against</param>
        /// <returns>True or False depending on validity of input.</returns>
        public static Boolean isInputValid(string inputString, ValidationContext context)
        {
            // Empty input is always valid, whatever the feature. Required fields have to be
            // checked elsewhere.
            if (string.IsNullOrEmpty(inputString)) { return true; }

            switch (context.validationFeature)
            {
                case (Feature.ftDate):
                    return isValidOrBlankDate(inputString, "MM/dd/yyyy");
                case (Feature.ftCurrency):
                    return IsValidCurrency(inputString);
                default:
                    // For features other than date and currency, only the stored regex is used.
                    // Features without their own branch keep the "[.]*" pattern, which matches any
                    // string.
                    return Regex.IsMatch(inputString, context.validationRegex);
            }

        }
        /// <summary>
        /// Checks to see if a character is valid based on all valid or regular expression.
        /// </summary>
        /// <param name="input">char to validate.</param>
        /// <param name="regExCharsAllowed">regular expression of allowable characters.</param>
        /// <returns>True or False depending on validity.</returns>
        public static Boolean isCharacterAllowable(char input, string regExCharsAllowed)
        {
            return Regex.IsMatch(input.ToString(), regExCharsAllowed);
        }
        /// <summary>
        /// Sets up the validation Context based on the current feature.
        /// </summary>
        /// <param name="feat">The feature that holds the textBox Context.</param>
        /// <param name="context">The current ValidationContext being worked on.</param>
        public static void setUpValidationContext(Feature feat, ValidationContext context)
        {
            // The feature name is appended in the switch below. The default branch clears the
            // message again.
            context.errorMessage = "Invalid format for ";
            if (context.validationFeature != feat)
            {
                context.validationFeature = feat;
            }
            switch (feat)
            {
                case Feature.ftName:
                    context.validCharacters = @"^[A-Za-z\- \b]*$";
                    context.validationRegex = @"^[A-Za-z\- ]*$";
                    context.errorMessage += "a Name";
                    break;
                case Feature.ftAddress:
                    context.validCharacters = @"^[0-9A-Za-z\-\. \b]*$";
                    context.validationRegex = @"^[0-9A-Za-z\- \.]*$";
                    context.errorMessage += "an Address";
                    break;
                case Feature.ftCity:
                    context.validCharacters = @"^[A-Za-z \b]*$";
                    context.validationRegex = @"^[A-Za-z\- ]*$";
                    context.errorMessage += "a City";
                    break;
                case Feature.ftState:
                    context.validCharacters = @"^[A-Za-z\b]*$";
                    // The state pattern is case sensitive and anchored, so only upper-case
                    // two-letter codes from this list pass.
                    context.validationRegex = @"^(?-i:A[LKSZRAEP]|C[AOT]|D[EC]|F[LM]|G[AU]|HI|I[ADLN]|K[SY]|LA|M[ADEHINOPST]|N[CDEHJMVY]|O[HKR]|P[ARW]|RI|S[CD]|T[NX]|UT|V[AIT]|W[AIVY])$";
                    context.errorMessage += "a State";
                    break;
                case Feature.ftZip:
                    context.validCharacters = @"^[0-9\b]*$";
                    // The anchors apply to the whole alternation, so the entire text must match
                    // one of the forms.
                    context.validationRegex = @"^((     \-)|(\d{5})|(\d{5}\-)|(\d{5}\-\d{4}))$";
                    context.errorMessage += "a Zip Code";
                    break;
                case Feature.ftPhoneNumber:
                    context.validCharacters = @"^[0-9\b]*$";
                    // The blank mask "   -   -" matches, so a phone field can be left unfilled.
                    // As with the zip pattern, the whole text must match one of the forms.
                    context.validationRegex = @"^((   -   -)|(\d{3}\-\d{3}\-\d{4}))$"; // need to be able to write lines without all lines filled..
                    context.errorMessage += "a Phone Number";
                    break;
                case Feature.ftSSN:
                    context.validCharacters = @"^[0-9\b]*$";
                    context.validationRegex = @"^((   -  -)|(\d{3}\-\d{2}\-\d{4}))$"; // need to be able to write lines without all lines filled...
                    context.errorMessage += "a SSN";
                    break;
                case Feature.ftDate:
                    context.validCharacters = @"^[0-9/\b]*$";
                    context.validationRegex = @"^(  /  /)|(\d{2}/\d{2}/\d{4})$"; // need to be able to write lines without all lines filled...
                    context.errorMessage += "a Date";
                    break;
                case Feature.ftInteger:
                    context.validCharacters = @"^[0-9\b]*$";
                    // Only digits are allowed, so a sign, a comma or a decimal point fails.
                    context.validationRegex = @"^[0-9]*$"; // if any DOT is included, that means we've entered something more than integers.
                    context.errorMessage += "an Integer";
                    break;
                case Feature.ftCurrency:
                    context.validCharacters = @"^[0-9\.\b]*$";
                    // Accepts "", "12", "12." and ".5". It rejects a sign and a thousands
                    // separator.
                    context.validationRegex = @"(^[0-9]*$)|(^[0-9]*\.$)|(^[0-9]*\.[0-9]*$)";
                    context.errorMessage += "an Amount";
                    break;
                case Feature.ftEmail:
                    context.validCharacters = @"^[0-9A-Za-z\-\._+@\b]*$";
                    context.validationRegex = @"^.+@(\[?)[a-zA-Z0-9\-\.]+\.([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
                    context.errorMessage += "an EMail";
                    break;
                default:
                    context.validCharacters = @"[.\r]*";
                    context.validationRegex = "[.]*";
                    context.errorMessage = string.Empty;
                    break;
            }
        }
    }
}
