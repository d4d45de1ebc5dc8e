/*
 * Pairs a formset id with the formset data to be persisted.
 */
namespace Sollavo.Runtime.Structure.Forms.Client
{
    using Data;

    public interface IPersistableFormsetData
    {
        FormsetId Id { get; }

        IFormsetData Data { get; }
    }
}
