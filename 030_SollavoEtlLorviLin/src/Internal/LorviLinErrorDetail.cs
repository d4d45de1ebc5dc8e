/*
 * Immutable name and text pair carrying one ETL error detail across the interop interface.
 */
using Sollavo.Etl.LorviLin.Interop;

namespace Sollavo.Etl.LorviLin.Internal
{
    public class LorviLinErrorDetail : ILorviLinErrorDetail
    {
        public LorviLinErrorDetail(string name, string text)
        {
            Name = name;
            Text = text;
        }

        public string Name { get; private set; }
        public string Text { get; private set; }
    }
}
