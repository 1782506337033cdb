/*
 * Creation flags; FailIfThere is zero, applying when no other flag is set.
 */
namespace Solnetro.IO.CompoundFile
{
    public enum StorageCreateMode : uint
    {
        Create = 0x00001000,
        Convert = 0x00020000,
        FailIfThere = 0x00000000,
        DeleteOnRelease = 0x04000000,
    }
}
