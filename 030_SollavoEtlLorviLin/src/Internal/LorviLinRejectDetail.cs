/*
 * Immutable pair of an entry reference and the rejected value, printed as reference:value.
 */
namespace Sollavo.Etl.LorviLin.Internal
{
    using Sollavo.Etl.LorviLin.Interop;

    public class LorviLinRejectDetail : ILorviLinRejectDetail
    {
        private readonly ILorviLinEntryReference _entryReference;
        private readonly string _value;

        public LorviLinRejectDetail(ILorviLinEntryReference entryReference, string value)
        {
            _value = value;
            _entryReference = entryReference;
        }

        public ILorviLinEntryReference EntryReference
        {
            get { return _entryReference; }
        }

        public string Value
        {
            get { return _value; }
        }

        public override string ToString()
        {
            // With a LorviLinEntryReference this gives, for example, P:M:F[1]:E[2]:abc.
            return string.Format("{0}:{1}", EntryReference, Value);
        }
    }
}
