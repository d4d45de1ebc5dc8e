/*
 * Shared constants for input checks: a date format, allowed-character sets, whole-value regular
 * expressions, per-keystroke REGEX_VC_ patterns, and sizes for a 32-symbol encoding.
 */
namespace FenteDor.LorviLin.Interview.Logic
{
    public class Constants
    {
        public const string DATE_FORMAT = "MM/dd/yyyy";

        /// <summary>
        /// In this regular string, \b is the backspace character, so backspace passes a
        /// per-character check along with the digits and the dot.
        /// </summary>
        public const string VALID_NUMBER = "0123456789.\b";
        public const string VALID_TIN = "0123456789-";
        public const string REGEX_NAME = @"^[A-Za-z\- ]*$";
        public const string REGEX_ADDRESS = @"^[0-9A-Za-z\- \.]*$";
        public const string REGEX_CITY = @"^[A-Za-z\- ]*$";
        /// <summary>
        /// The (?-i:...) group turns off case-insensitivity inside it, so only upper-case pairs
        /// such as "CA" match, even if the pattern is run with IgnoreCase.
        /// </summary>
        public const string REGEX_STATE = @"^(?-i:A[LKSZRAEP]|C[AOT]|D[EC]|F[LM]|G[AU]|HI|I[ADLN]|K[SY]|LA|M[ADEHINOPST]|N[CDEHJMVY]|O[HKR]|P[ARW]|RI|S[CD]|T[NX]|UT|V[AIT]|W[AIVY])$";
        public const string REGEX_ZIP = @"^(     \-)|(\d{5})|(\d{5}\-)|(\d{5}\-\d{4})$";
        public const string REGEX_PHONENUMBER = @"^(   -   -)|(\d{3}\-\d{3}\-\d{4})$";
        /// <summary>
        /// The first alternative accepts the blank template made only of spaces and separators.
        /// </summary>
        public const string REGEX_SSN = @"^(   -  -)|(\d{3}\-\d{2}\-\d{4})$";
        public const string REGEX_DATE = @"^(  /  /)|(\d{2}/\d{2}/\d{4})$";
        public const string REGEX_INTEGER = @"^[0-9]*$";
        /// <summary>
        /// Accepts digits with at most one dot: "12", "12." and ".5" match, while "1.2.3" does not.
        /// </summary>
        public const string REGEX_CURRENCY = @"(^[0-9]*$)|(^[0-9]*\.$)|(^[0-9]*\.[0-9]*$)";
        public const string REGEX_EMAILADDRESS = @"^.+@(\[?)[a-zA-Z0-9\-\.]+\.([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
        public const string REGEX_ALLOWANYTHING = "[.]*";

        /// <summary>
        /// Inside a character class, \b means backspace, so these VC patterns accept backspace
        /// along with their allowed characters.
        /// </summary>
        public const string REGEX_VC_NAME = @"^[A-Za-z\- \b]*$";
        public const string REGEX_VC_ADDRESS = @"^[0-9A-Za-z\-\. \b]*$";
        public const string REGEX_VC_CITY = @"^[A-Za-z \b]*$";
        public const string REGEX_VC_STATE = @"^[A-Za-z\b]*$";
        public const string REGEX_VC_ZIP = @"^[0-9\b]*$";
        public const string REGEX_VC_PHONENUMBER = @"^[0-9\b]*$";
        public const string REGEX_VC_SSN = @"^[0-9\b]*$";
        public const string REGEX_VC_DATE = @"^[0-9/\b]*$";
        public const string REGEX_VC_INTEGER = @"^[0-9\b]*$";
        public const string REGEX_VC_CURRENCY = @"^[0-9\.\b]*$";
        public const string REGEX_VC_EMAILADDRESS = @"^[0-9A-Za-z\-\._+@\b]*$";
        public const string REGEX_VC_ALLOWANYTHING = @"[.\r]*";

        /// <summary>
        /// Holds 32 symbols, so each one stands for 5 bits.
        /// </summary>
        public const string BASE32CHARS = "236789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        public const int ENCODEDSTRINGLENGTH = 6;
        public const int MAX_NUMBER_LENGTH = 10;
        public const int KEY_SIZE_BYTES = 16;
        public const int MAX_EIN_LENGTH = 11;
    }
}
