using System;
using System.Reactive.Linq;

namespace Sollavo.iFirm.Client.Contacts
{
    ///<summary>
    ///Contact difference evaluator interface.
    ///</summary>
    public interface IContactDiffEvaluator<T>
    {
        ///<summary>
        ///Returns a sequence of differences between contact definitions in iFirm and the specified source.
        ///</summary>
        IObservable<ContactDiff> GetDifferences(T source);
    }
}
