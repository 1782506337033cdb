using System;
using System.Runtime.InteropServices.ComTypes;

namespace Solnetro.Util
{
    public static class Convert
    {
        /// <summary>
        /// 将UTC的<see cref="DateTime"/>转换为<see cref="FILETIME"/>。
        /// </summary>
        /// <param name="dt">要转换的<see cref="DateTime"/>。必须是UTC的时间。</param>
        /// <returns>转换得到的<see cref="FILETIME"/>。</returns>
        public static FILETIME ToFILETIME(DateTime dt)
        {
            FILETIME ft;
            // This counts 100-nanosecond ticks since 1601 UTC. Dates before 1601 throw
            // ArgumentOutOfRangeException.
            long hTicks = dt.ToFileTimeUtc();
            // The cast keeps the bit pattern. With ticks 0x180000000, the low half 0x80000000 is
            // stored as -2147483648 and the high half as 1.
            ft.dwLowDateTime = (int)(hTicks & 0xFFFFFFFFL);
            ft.dwHighDateTime = (int)(hTicks >> 32);
            return ft;
        }

        /// <summary>
        /// 将<see cref="FILETIME"/>转换为UTC的<see cref="DateTime"/>。
        /// </summary>
        /// <param name="ft">要转换的<see cref="FILETIME"/>。</param>
        /// <returns>转换得到的<see cref="DateTime"/>，是UTC时间。</returns>
        public static DateTime ToDateTime(FILETIME ft)
        {
            // Masking the low half undoes sign extension. Without it, -2147483648 would subtract
            // 2^32 from the high part instead of adding 0x80000000.
            long accurateValue = (((long)ft.dwHighDateTime) << 32) + (ft.dwLowDateTime & 0xFFFFFFFFL);
            return DateTime.FromFileTimeUtc(accurateValue);
        }

        /// <summary>
        /// 将指定的 uint 值转换为其等效32位有符号整数。
        /// </summary>
        /// <param name="value">要转换的无符号数。</param>
        /// <returns>一个int，其值等于<see cref="value"/>。</returns>
        public static Int32 ToInt32(UInt32 value)
        {
            // The bits are reinterpreted, not range-checked. 0xFFFFFFFF gives -1, and values above
            // int.MaxValue come back negative.
            byte[] bs = BitConverter.GetBytes(value);
            return BitConverter.ToInt32(bs, 0);
        }

        /// <summary>
        /// 将指定的 int 值转换为其等效32位无符号整数。
        /// </summary>
        /// <param name="value">要转换的有符号数。</param>
        /// <returns>一个uint，其值等于<see cref="value"/>。</returns>
        public static UInt32 ToUInt32(Int32 value)
        {
            // -1 gives 4294967295. Both calls use the same byte order, so the result does not
            // depend on the platform's endianness.
            byte[] bs = BitConverter.GetBytes(value);
            return BitConverter.ToUInt32(bs, 0);
        }

        /// <summary>
        /// 将指定的 ushort 值转换为其等效16位有符号整数。
        /// </summary>
        /// <param name="value">要转换的无符号数。</param>
        /// <returns>一个short，其值等于<see cref="value"/>。</returns>
        public static Int16 ToInt16(UInt16 value)
        {
            // 0xFFFF gives -1, and 0x8000 gives -32768.
            byte[] bs = BitConverter.GetBytes(value);
            return BitConverter.ToInt16(bs, 0);
        }

        /// <summary>
        /// 将指定的 short 值转换为其等效16位无符号整数。
        /// </summary>
        /// <param name="value">要转换的有符号数。</param>
        /// <returns>一个ushort，其值等于<see cref="value"/>。</returns>
        public static UInt16 ToUInt16(Int16 value)
        {
            byte[] bs = BitConverter.GetBytes(value);
            return BitConverter.ToUInt16(bs, 0);
        }

        /// <summary>
        /// 将指定的 ulong 值转换为其等效64位有符号整数。
        /// </summary>
        /// <param name="value">要转换的无符号数。</param>
        /// <returns>一个long，其值等于<see cref="value"/>。</returns>
        public static Int64 ToInt64(UInt64 value)
        {
            // Values above long.MaxValue come back negative, for example ulong.MaxValue gives -1.
            byte[] bs = BitConverter.GetBytes(value);
            return BitConverter.ToInt64(bs, 0);
        }

        /// <summary>
        /// 将指定的 long 值转换为其等效64位无符号整数。
        /// </summary>
        /// <param name="value">要转换的有符号数。</param>
        /// <returns>一个ulong，其值等于<see cref="value"/>。</returns>
        public static UInt64 ToUInt64(Int64 value)
        {
            byte[] bs = BitConverter.GetBytes(value);
            return BitConverter.ToUInt64(bs, 0);
        }
    }
}
