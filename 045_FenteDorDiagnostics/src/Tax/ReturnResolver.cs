/*
 * Keeps one process-wide list of return recognizers; Register appends whatever it is given, so
 * registering the same recognizer twice stores it twice.
 */
using System.Collections.Generic;

namespace FenteDor.Diagnostics.Tax
{
    public static class ReturnResolver
    {
        public static void Register(ITaxReturnRecognizer recognizer)
        {
            _recognizers.Add(recognizer);
        }

        private static readonly List<ITaxReturnRecognizer> _recognizers = new List<ITaxReturnRecognizer>();
    }
}
