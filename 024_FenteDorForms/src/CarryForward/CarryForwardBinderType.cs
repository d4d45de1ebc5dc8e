namespace FenteDor.Forms.CarryForward
{
    /// <summary>The kind of binder carried forward; it names the mapping tables used.</summary>
    public enum CarryForwardBinderType
    {
        Return
    }
}
