/*
 * Exposes a stream of formsets raised at the pre-calculate point.
 */
namespace Sollavo.Runtime.Structure.Forms.Client
{
    using System;

    public interface IFormsetPreCalculateInterceptor
    {
        IObservable<IFormset> PreCalculate { get; }
    }
}
