// Stand-in for the desktop program's active calculation engine (see ActiveFormsetFactory): the
// host that holds its active formsets by name, as the program's formset manager does.
using Sollavo.Core.Collections;
using Sollavo.Runtime.Structure.Forms.Active;

namespace ActiveFormsEngine
{
    /// <summary>
    /// Holds active formsets by name; asking for a missing name with the create flag makes an
    /// empty formset of that name.
    /// </summary>
    public class ActiveFormsetHost : IFormsetHost
    {
        public ActiveFormsetHost(ActiveFormsetFactory factory)
        {
            Formsets = new DictionaryItemProvider<string, IActiveFormset>(name => factory.Create(name));
        }

        public IItemProvider<string, IActiveFormset> Formsets { get; }
    }
}
