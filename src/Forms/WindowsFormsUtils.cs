using System;

namespace Solnetro.Forms
{
    internal static class WindowsFormsUtils
    {
        /// <summary>
        /// 比较两个字符串；任一为 null 时返回 false。
        /// </summary>
        public static bool SafeCompareStrings(string string1, string string2, bool ignoreCase)
        {
            // Even two nulls give false.
            if (string1 == null || string2 == null)
                return false;

            // Ordinal, so the result never depends on the current culture.
            return string.Equals(string1, string2, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }
    }
}
