using System;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Tax
{
    /// <summary>
    /// Represents a class that recognizes tax returns, and extracts
    /// information for the diagnostic providers.
    /// </summary>
    [
        ComVisible(true),
        Guid("980f5552-4f05-42bb-8006-9ba88fb2df55")
    ]
    public interface ITaxReturnRecognizer
    {
        /// <summary>
        /// The host must call this method for the assembly to identify and return.
        /// </summary>
        void Recognize(ITaxBinderAdaptor binder, ITaxReturnAdaptorList returnList);

        /// <summary>
        /// Same as the normal Recognize except allows the caller to specify
        /// a predicate.
        /// </summary>
        [ComVisible(false)]
        void Recognize(ITaxBinderAdaptor binder, ITaxReturnAdaptorList returnList, Predicate<ITaxReturnAdaptor> match);
    }
}
