using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Structure.Forms.Client
{
    /// <summary>
    /// The rest of the matrix-cell id (the constructor is in SollavoRuntimeAll.cs): a child id
    /// hangs below it.
    /// </summary>
    public partial class CellMatrixPosUniformId
    {
        public override IUniformId CreateChildId(IUniformIdSegment segment)
        {
            return new UniformId(this, segment);
        }
    }
}
