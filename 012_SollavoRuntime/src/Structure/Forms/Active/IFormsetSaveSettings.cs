namespace Sollavo.Runtime.Structure.Forms.Active
{
    /// <summary>
    /// Settings a formset saver may be given; a saver without them uses its own defaults.
    /// </summary>
    public interface IFormsetSaveSettings
    {
    }
}
