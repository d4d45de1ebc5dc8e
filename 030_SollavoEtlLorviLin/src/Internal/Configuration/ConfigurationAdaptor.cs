/*
 * Implements IConfiguration as a settable name and config file path, plus one options adaptor that
 * is created with the instance and returned on every read.
 */
using Sollavo.Etl.LorviLin.Interop;

namespace Sollavo.Etl.LorviLin.Internal.Configuration
{
    public class ConfigurationAdaptor : IConfiguration
    {
        private readonly OptionsAdaptor _optionsAdaptor = new OptionsAdaptor();

        public string Name { get; set; }
        public string ConfigFile { get; set; }

        public IOptionsAdaptor Options
        {
            get { return _optionsAdaptor; }
        }
    }
}
