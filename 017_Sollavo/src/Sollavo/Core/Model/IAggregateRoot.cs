/*
 * Describes an aggregate that exposes its Id and the events it has recorded but not yet committed.
 */
namespace Sollavo.Core.Model
{
    public interface IAggregateRoot<out TId>
    {
        TId Id { get; }
        IUncommittedEvents UncommitedEvents { get; }
    }
}
