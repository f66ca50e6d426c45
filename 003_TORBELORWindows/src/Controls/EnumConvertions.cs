/*
 * Turns an enum value, or a string of enum names separated by commas or semicolons, into an array
 * of values of the given enum type.
 */
using System;

namespace TORBELOR.Windows.Controls {
    internal static class EnumConvertions {
        public static Enum[] ParseObjectToEnum(Type enumType, object value) {
            var e = value as Enum;
            if (e != null) {
                return new[] { e };
            }
            var s = value as string;
            // Null, empty or any other non-enum, non-string input throws ArgumentException.
            if (String.IsNullOrEmpty(value as string)) {
                throw new ArgumentException("parameter");
            }
            // Empty pieces are dropped, so "Red;;Blue" yields two entries. Names match ignoring
            // case, and Enum.Parse throws on unknown names.
            var parts = s.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
            var result = new Enum[parts.Length];
            for (var i = 0; i < parts.Length; i++) {
                result[i] = (Enum)Enum.Parse(enumType, parts[i], true);
            }
            return result;
        }
    }
}
