/*
 * Creates options that all share one fixed name, each carrying the value passed to Create.
 */
namespace Sollavo.Etl
{
    public class OptionFactory
    {
        public string Name {get; private set;}

        public OptionFactory(string name)
        {
            Name = name;
        }

        public Option Create(object value)
        {
            return new Option(Name, value);
        }
    }
}
