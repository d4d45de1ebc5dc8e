/*
 * Holds the state that TWIValidate shares across a text field: setUpValidationContext fills these
 * four values for a Feature, and isInputValid reads the feature and regex to check a whole input.
 */
namespace FenteDor.LorviLin.Interview.Logic.Validation
{
    /// <summary>
    /// Maintains the current validation context for Interview Framework
    /// </summary>
    public class ValidationContext
    {
        public Feature validationFeature { get; set; }
        public string validCharacters { get; set; }
        public string validationRegex { get; set; }
        public string errorMessage { get; set; }

        public ValidationContext()
        {
            // These starting values equal what the default branch of setUpValidationContext sets.
            validationFeature = Feature.ftAllowAnyThing;
            validCharacters = @"[.\r]*";
            validationRegex = "[.]*";
            errorMessage = string.Empty;
        }
    }
}
