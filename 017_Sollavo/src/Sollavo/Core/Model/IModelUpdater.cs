/*
 * Describes an object that exposes a Model, which must derive from ViewModelBase.
 */
namespace Sollavo.Core.Model
{
    public interface IModelUpdater<T> where T: ViewModelBase
    {
        T Model { get; }
    }
}
