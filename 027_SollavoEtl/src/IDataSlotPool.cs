namespace Sollavo.Etl
{
    /// <summary>
    /// A named pool of the slots a schema or a binder offers.
    /// </summary>
    public interface IDataSlotPool : IPool<DataSlot>
    {
    }
}
