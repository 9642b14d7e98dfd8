using System;

namespace DataUp.Excel.Common
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Parses the text of value, ignoring case. A null value, a TEnum that is not an enum, or
        /// text that does not parse returns defaultValue.
        /// </summary>
        public static TEnum ToEnum<TInput, TEnum>(this TInput value, TEnum defaultValue)
            where TEnum : struct
        {
            TEnum result = defaultValue;
            var enumType = typeof(TEnum);

            if (value != null && enumType.IsEnum)
            {
                if (!Enum.TryParse(value.ToString(), true, out result))
                {
                    result = defaultValue;
                }
            }

            return result;
        }
    }
}
