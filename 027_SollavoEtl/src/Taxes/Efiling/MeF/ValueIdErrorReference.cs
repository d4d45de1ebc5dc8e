/*
 * Wraps an integer value id as an IValueIdErrorReference; only the constructor can set it.
 */
using Sollavo.Etl.Model;

namespace Sollavo.Etl.Taxes.Efiling.MeF
{
    public class ValueIdErrorReference : IValueIdErrorReference
    {
        public ValueIdErrorReference(int valueId)
        {
            ValueId = valueId;
        }

        public int ValueId { get; private set; }
    }
}
