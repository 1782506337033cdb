/*
 * Commit options as uint bit flags; Default, being zero, sets no flag.
 */
namespace Solnetro.IO.CompoundFile
{
    public enum StgcMode : uint
    {
        Default = 0x00000000,
        OverWrite = 0x00000001,
        OnlyIfCurrent = 0x00000002,
        DangerouslyCommitmerelyToDiskCache = 0x00000004
    }
}
