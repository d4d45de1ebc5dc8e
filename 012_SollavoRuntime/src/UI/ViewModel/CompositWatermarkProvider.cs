/*
 * Merges the watermarks of every added provider, in the order the providers were added.
 */
using System.Collections.Generic;
using System.Linq;
using Sollavo.Runtime.Presentation.Layout;

namespace Sollavo.Runtime.UI.ViewModel
{
	internal class CompositWatermarkProvider : IWatermarkProvider
	{
        private readonly List<IWatermarkProvider> _providerList = new List<IWatermarkProvider>();

        public void AddProvider(IWatermarkProvider provider)
        {
            _providerList.Add(provider);
        }

	    public IEnumerable<LayedOutTextWatermark> Watermarks
	    {
	        get 
	        {
                var watermarks = _providerList.SelectMany(p => p.Watermarks);

                // Any() runs the lazy query once; the returned query reads each provider's
                // Watermarks again when the caller enumerates it.
                if (!watermarks.Any())
                    return Enumerable.Empty<LayedOutTextWatermark>(); ;

                return watermarks;
	        }
	    }
	}
}
