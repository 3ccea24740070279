/*
 * Uses reflection to read attributes on enum members, so values can be shown as their
 * DescriptionAttribute text and text can be parsed back to a value. ToName and GetDescriptions
 * depend on GetAttribute, and Parse stands alone.
 */
namespace QUARONIX.Components {
    using System;
    using System.Linq;
    using System.ComponentModel;

    public static class EnumExtension {

        /// <summary>
        /// Value must be a named member, because the lookup uses value.ToString(); if that member
        /// has no T attribute, default(T) (null) is returned.
        /// </summary>
        public static T GetAttribute<T>(this Enum value) where T : Attribute {
            var retValue = default(T);
            var attrib = value.GetType().GetMember(value.ToString())[0].GetCustomAttributes(typeof(T), false);
            if (attrib.Length != 0) {
                retValue = (T)attrib[0];
            }
            return retValue;
        }

        public static string ToName(this Enum value) {
            var name = value.GetAttribute<DescriptionAttribute>();
            if (name != null) {
                return name.Description;
            }
            return value.ToString();
        }

        public static string[] GetDescriptions<T>() {
            return GetDescriptions(typeof(T).GetEnumValues());
        }

        public static string[] GetDescriptions(Array enumValues) {
            // Output order follows the order of enumValues; members without a description give
            // their plain name.
            return enumValues.Cast<Enum>().Select(val => val.ToName()).ToArray();

        }

        /// <summary>
        /// A null or unmatched string, or a T that is not an enum, returns defaultValue, since each
        /// raises ArgumentException or a subclass of it.
        /// </summary>
        public static T Parse<T>(string value, T defaultValue, bool ignoreCase = true) {
            try {
                return (T) Enum.Parse(typeof (T), value, ignoreCase);
            }
            catch (ArgumentException) {
                return defaultValue;    
            }
        }

     }
}
