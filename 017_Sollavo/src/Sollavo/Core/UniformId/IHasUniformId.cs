/*
 * Describes any object that exposes an IUniformId.
 */
namespace Sollavo.Core.UniformId
{
    public interface IHasUniformId
    {
        IUniformId UniformId { get; }
    }
}
