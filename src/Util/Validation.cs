using System;

namespace Solnetro.Util
{
    public static class Validation
    {
        /// <summary>
        /// 检查字符串参数既不为 null 也不为空字符串。
        /// </summary>
        /// <param name="paramName">参数名称。</param>
        /// <param name="value">要检查的值。</param>
        public static void CheckForEmptyString(string paramName, string value)
        {
            // Null and empty are reported with different exception types; whitespace-only text
            // passes.
            if (value == null)
                throw new ArgumentNullException(paramName);

            if (value.Length == 0)
                throw new ArgumentException("不能为空字符串。", paramName);
        }
    }
}
