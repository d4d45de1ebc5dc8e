/*
 * Base for objects that receive a newly composed container through Update.
 */
using System.ComponentModel.Composition.Hosting;

namespace Sollavo.Etl.EtlExtension
{
    public abstract class EtlExtensionObserver 
    {
        public abstract void Update(CompositionContainer container);
    }
}
