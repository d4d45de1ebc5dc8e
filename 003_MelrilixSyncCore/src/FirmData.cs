/*
 * Protobuf contract carrying a single text value, serialized as field 1.
 */
using ProtoBuf;
using Newtonsoft.Json;

namespace Melrilix.SyncCore {
    [ProtoContract]
    public class FirmData {

        [ProtoMember(1)]
        public string Text { get; set; }
    }
}
