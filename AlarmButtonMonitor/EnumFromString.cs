/*
 * Converts text to an enum value by scanning every value of T and returning the first whose
 * ToString matches the text exactly and case-sensitively, otherwise the caller's default.
 */
using System;
using System.Runtime.CompilerServices;

namespace AlarmButtonMonitor
{
    public struct EnumFromString
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T Parse<T>(string value, T default_value)
        {
            T[] array = (T[])Enum.GetValues(typeof(T));
            for (int i = 0; i < array.Length; i++)
            {
                T result = array[i];
                if (result.ToString().Equals(value))
                {
                    return result;
                }
            }
            return default_value;
        }
    }
}
