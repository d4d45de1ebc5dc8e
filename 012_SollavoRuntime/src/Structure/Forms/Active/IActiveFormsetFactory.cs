namespace Sollavo.Runtime.Structure.Forms.Active
{
    using Client;

    /// <summary>
    /// Makes the empty active formset that a loader then fills with formset data. The desktop
    /// program hands its calculation engine in through this.
    /// </summary>
    public interface IActiveFormsetFactory
    {
        IActiveFormset Create(FormsetId id);
    }
}
