/*
 * Writes a target's data into a medium typed only as object, so each writer decides which medium
 * it accepts.
 */
namespace Sollavo.Etl.IO
{
    public interface ITargetContentWriter
    {
        void Write(IEtlSession session, IEtlTarget target, object medium, IDataElementSet data);
    }
}
