/*
 * Adapts module static data to the IFormatter interface. Serialize hands the graph to
 * BinaryModuleWriter, and Deserialize returns what BinaryModuleReader reads from the stream.
 * Binder and SurrogateSelector always return null, Context always returns a new persistence
 * context, and all three setters discard the value.
 */
using System.IO;
using System.Runtime.Serialization;

namespace FenteDor.Forms.StaticData
{
    public sealed class BinaryModuleFormatter : IFormatter
    {
        #region IFormatter Members

        void IFormatter.Serialize(Stream serializationStream, object graph)
        {
            BinaryModuleWriter writer = new BinaryModuleWriter();
            // A graph that is not a ModuleStaticData is passed on as null.
            writer.WriteModule(serializationStream, graph as ModuleStaticData);
        }

        SerializationBinder IFormatter.Binder
        {
            get 
            {
                return null;
            }
            set
            {
            }
        }

        StreamingContext IFormatter.Context
        {
            get 
            {
                return new StreamingContext(StreamingContextStates.Persistence);
            }
            set
            {
            }
        }

        ISurrogateSelector IFormatter.SurrogateSelector
        {
            get 
            {
                return null;
            }
            set
            {

            }
        }

        object IFormatter.Deserialize(Stream serializationStream)
        {
            BinaryModuleReader reader = new BinaryModuleReader();
            return reader.ReadModule(serializationStream);
        }
        #endregion
    }
}
