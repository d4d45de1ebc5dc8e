/*
 * Marks an element that exposes its own variable set.
 */
namespace Sollavo.Runtime.Structure.Forms.Common
{
    public interface IHasVariableSet
    {
        IVariableSet VarSet { get; }
    }
}
