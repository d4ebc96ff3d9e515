/*
 * Treats null, DBNull and any value whose ToString is empty or whitespace as empty.
 */
using System;

namespace Kingdee.BOS.Util
{
    public static class ObjectUtils
    {
        public static bool IsNullOrEmptyOrWhiteSpace(object value)
        {
            return value == null || value is DBNull || string.IsNullOrWhiteSpace(value.ToString());
        }
    }
}
