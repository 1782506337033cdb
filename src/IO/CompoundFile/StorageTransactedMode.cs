namespace Solnetro.IO.CompoundFile
{
    /// <summary>
    /// Both values are nonzero bits, so Direct must be set explicitly.
    /// </summary>
    public enum StorageTransactedMode : uint
    {
        Direct = 0x00400000,
        Transacted = 0x00010000,
    }
}
