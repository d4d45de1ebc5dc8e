namespace Sollavo.Runtime.Structure.Forms.Static
{
    using Sollavo.Core;

    using Sollavo.Runtime.Calculation.Reference;
    using Sollavo.Core.UniformId;

    /// <summary>
    /// Named reference in the static model, identified by its name.
    /// </summary>
    public interface IStaticCalcNamedReference : IHasUniformId, IIdentifiable<string>
    {
        IReference Reference { get; set; }
    }
}
