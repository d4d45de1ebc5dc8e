/*
 * Holds two byte arrays for an e-file: the plain data and a decorated copy.
 */
using Sollavo.Core;
using Sollavo.Etl.Model;
using Sollavo.Etl.Storage;

namespace Sollavo.Etl.Taxes.Efiling.MeF
{
    public class MefTargetSerializationStorage
    {
        public byte[] EfileData { get; set; }
        public byte[] DecoratedEfileData { get; set; }
    }
}
