/*
 * Declares a source of laid-out text watermarks, exposed as an enumerable collection.
 */
using System.Collections.Generic;
using Sollavo.Runtime.Presentation.Layout;

namespace Sollavo.Runtime.UI.ViewModel
{
    public interface IWatermarkProvider
    {
        IEnumerable<LayedOutTextWatermark> Watermarks { get; }
    }
}
