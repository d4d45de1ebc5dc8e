/*
 * Records whether one ProductAndEfileType pairing is allowed, together with a reject message.
 */
namespace Sollavo.Aldeno.Core.DataModel
{
    public class AllowedEfileTypes
    {
        public virtual ProductAndEfileType ProductAndEfileType { get; set; }

        public virtual bool IsAllowed { get; set; }

        public virtual string RejectMessage { get; set; }
    }
}
