/*
 * Builds a contact diff evaluator from a contact finder and a contact service.
 */
using System.ComponentModel.Composition;

namespace Sollavo.iFirm.Client.Contacts
{
    public interface IContactDiffEvaluatorFactory<T>
    {
        IContactDiffEvaluator<T> Create(IContactFinder<T> finder, IContactService service);
    }
}
