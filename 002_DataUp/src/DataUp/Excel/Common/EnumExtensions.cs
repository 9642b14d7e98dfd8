using System;

namespace DataUp.Excel.Common
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Parses the text of value, ignoring case. A null value, or a TEnum that is not an enum,
        /// returns defaultValue without parsing.
        /// </summary>
        public static TEnum ToEnum<TInput, TEnum>(this TInput value, TEnum defaultValue)
            where TEnum : struct
        {
            TEnum result = defaultValue;
            var enumType = typeof(TEnum);

            if (value != null && enumType.IsEnum)
            {
                Enum.TryParse(value.ToString(), true, out result);
            }

            return result;
        }
    }
}
