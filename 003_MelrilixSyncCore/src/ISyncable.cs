namespace Melrilix.SyncCore
{
    /// <summary>
    /// The system a scheduled sync runs against
    /// </summary>
    public interface ISyncable
    {
        void Sync();

        void SyncELS();
    }
}
