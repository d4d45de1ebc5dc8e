/*
 * Accepts a value only when it equals one of 59 two-letter codes. The match itself is delegated to
 * an IsOneOf child, and this class adds a message when the outcome is a failure, since IsOneOf
 * adds none.
 */
namespace FenteDor.Forms.Core.DataValidation {
    [DataValidator("IsState")]
    internal class IsStateValidator : Validator {

        protected override void DoInitialization() {

            // The codes are sorted alphabetically, and p01 to p59 only label the entries. Order
            // does not change the outcome, because IsOneOf stops at the first equal entry wherever
            // it sits. Adding a code means adding one more parameter with an unused label.
            ValidatorParameter[] validStateParams = {
                new ValidatorParameter("p01", "AA"),
                new ValidatorParameter("p02", "AE"),
                new ValidatorParameter("p03", "AK"),
                new ValidatorParameter("p04", "AL"),
                new ValidatorParameter("p05", "AP"),
                new ValidatorParameter("p06", "AR"),
                new ValidatorParameter("p07", "AS"),
                new ValidatorParameter("p08", "AZ"),
                new ValidatorParameter("p09", "CA"),
                new ValidatorParameter("p10", "CO"),
                new ValidatorParameter("p11", "CT"),
                new ValidatorParameter("p12", "DC"),
                new ValidatorParameter("p13", "DE"),
                new ValidatorParameter("p14", "FL"),
                new ValidatorParameter("p15", "GA"),
                new ValidatorParameter("p16", "GU"),
                new ValidatorParameter("p17", "HI"),
                new ValidatorParameter("p18", "IA"),
                new ValidatorParameter("p19", "ID"),
                new ValidatorParameter("p20", "IL"),
                new ValidatorParameter("p21", "IN"),
                new ValidatorParameter("p22", "KS"),
                new ValidatorParameter("p23", "KY"),
                new ValidatorParameter("p24", "LA"),
                new ValidatorParameter("p25", "MA"),
                new ValidatorParameter("p26", "MD"),
                new ValidatorParameter("p27", "ME"),
                new ValidatorParameter("p28", "MI"),
                new ValidatorParameter("p29", "MN"),
                new ValidatorParameter("p30", "MO"),
                new ValidatorParameter("p31", "MP"),
                new ValidatorParameter("p32", "MS"),
                new ValidatorParameter("p33", "MT"),
                new ValidatorParameter("p34", "NC"),
                new ValidatorParameter("p35", "ND"),
                new ValidatorParameter("p36", "NE"),
                new ValidatorParameter("p37", "NH"),
                new ValidatorParameter("p38", "NJ"),
                new ValidatorParameter("p39", "NM"),
                new ValidatorParameter("p40", "NV"),
                new ValidatorParameter("p41", "NY"),
                new ValidatorParameter("p42", "OH"),
                new ValidatorParameter("p43", "OK"),
                new ValidatorParameter("p44", "OR"),
                new ValidatorParameter("p45", "PA"),
                new ValidatorParameter("p46", "PR"),
                new ValidatorParameter("p47", "RI"),
                new ValidatorParameter("p48", "SC"),
                new ValidatorParameter("p49", "SD"),
                new ValidatorParameter("p50", "TN"),
                new ValidatorParameter("p51", "TX"),
                new ValidatorParameter("p52", "UT"),
                new ValidatorParameter("p53", "VA"),
                new ValidatorParameter("p54", "VI"),
                new ValidatorParameter("p55", "VT"),
                new ValidatorParameter("p56", "WA"),
                new ValidatorParameter("p57", "WI"),
                new ValidatorParameter("p58", "WV"),
                new ValidatorParameter("p59", "WY")
            };
            // Each request for IsOneOf with parameters builds a fresh instance, so this list
            // belongs to this validator alone. The match uses string Equals, which is exact and
            // case-sensitive: "ca", "Ca" and " CA" all fail, so input must already be trimmed and
            // upper-case.
            AddChild(ValidatorFactory.GetValidator("IsOneOf", validStateParams));
        }

        protected override bool DoValidation(object target, ValidationResult context) {

            // This is the only message a non-matching code receives. It is a fixed English format
            // string rather than a resource, and it reports context.Value. It is also added when
            // context.IsValid was cleared for some other reason.
            if (!context.IsValid) {
                context.InsertMessage("The value {0} is not a valid state.", context.Value);
            }

            return context.IsValid;
        }

    }
}
