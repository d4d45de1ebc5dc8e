namespace Sollavo.Runtime.Structure.Forms.Active
{
    using Core.UniformId;

    /// <summary>
    /// Any part of an active formset (the formset, a form, a sheet, a cell, a name): navigable by
    /// uniform id, and knowing the formset it belongs to.
    /// </summary>
    public interface IActiveFormsetElement : INavigableByUniformId
    {
        IActiveFormset Formset { get; }
    }
}
