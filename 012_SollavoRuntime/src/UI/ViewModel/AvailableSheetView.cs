/*
 * Pairs a sheet view description with the contexts it can be shown in. The constructor takes a
 * single primary context, so AvailableContexts always holds exactly that one id.
 */
using System.Collections.Generic;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.UI.ViewModel
{
    public class AvailableSheetView : IAvailableSheetView
    {
        private ISheetViewInfo _viewInfo;
        private IEnumerable<IUniformId> _availableContexts;

        public AvailableSheetView(ISheetViewInfo viewInfo, IUniformId primaryContext)
        {
            _viewInfo = viewInfo;
            _availableContexts = new[] {primaryContext};
        }

        public ISheetViewInfo ViewInfo
        {
            get { return _viewInfo; }
        }

        public IEnumerable<IUniformId> AvailableContexts
        {
            get { return _availableContexts; }
        }
    }
}
