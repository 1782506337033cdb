/*
 * Access choices where Read is zero, so it applies by default.
 */
namespace Solnetro.IO.CompoundFile
{
    public enum StorageReadWriteMode : uint
    {
        Read = 0x00000000,
        Write = 0x00000001,
        ReadWrite = 0x00000002
    }
}
