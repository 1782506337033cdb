/*
 * Sharing choices overlap in bits (0x30 is 0x10 plus 0x20), so pick one.
 */
namespace Solnetro.IO.CompoundFile
{
    public enum StorageShareMode : uint
    {
        ShareDenyNone = 0x00000040,
        ShareDenyRead = 0x00000030,
        ShareDenyWrite = 0x00000020,
        ShareExclusive = 0x00000010,
    }
}
