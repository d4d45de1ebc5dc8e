/*
 * Creates plain ContactDiffEvaluator instances; Create is virtual so a subclass can return another
 * evaluator.
 */
namespace Sollavo.iFirm.Client.Contacts
{
    public class ContactDiffEvaluatorFactory<T> : IContactDiffEvaluatorFactory<T>
    {
        public virtual IContactDiffEvaluator<T> Create(IContactFinder<T> finder, IContactService service)
        {
            return new ContactDiffEvaluator<T>(finder, service);
        }
    }
}
