namespace Solnetro.IO.CompoundFile
{
    /// <summary>
    /// Direct is zero, so it applies when Transacted is absent.
    /// </summary>
    public enum StorageTransactedMode : uint
    {
        Direct = 0x00000000,
        Transacted = 0x00010000,
    }
}
