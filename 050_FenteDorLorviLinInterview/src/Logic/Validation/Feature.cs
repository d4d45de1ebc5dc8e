namespace FenteDor.LorviLin.Interview.Logic.Validation
{
    /// <summary>The kinds of input a text box takes; TWIValidate sets up the validation for each.</summary>
    public enum Feature
    {
        ftAllowAnyThing,
        ftName,
        ftAddress,
        ftCity,
        ftState,
        ftZip,
        ftPhoneNumber,
        ftSSN,
        ftDate,
        ftInteger,
        ftCurrency,
        ftEmail
    }
}
