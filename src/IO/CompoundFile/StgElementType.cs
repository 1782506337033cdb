/*
 * Kinds of compound-file element, numbered from one upward; zero matches none.
 */
namespace Solnetro.IO.CompoundFile
{
    public enum StgElementType
    {
        Storage = 1,

        Stream,

        LockBytes,

        Property,
    }
}
