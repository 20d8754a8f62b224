/*
 * Maps between enum values of T and text, using the DescriptionAttribute on members. One method
 * turns a value into its description, or its name when it has none. Two methods turn text back
 * into a value. GetEnumFromDescription matches the description, or the exact name when there is no
 * description. GetEnum also accepts the name in any case and the number as text. GetNoneOrDefault
 * gives the member named None, or else the first member. The reverse lookups walk the fields from
 * reflection in order and take the first match. They throw ArgumentException when T is not an enum
 * or when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using QuavaLia.Const.ErrorConst;

namespace QuavaLia.Util
{
    public static class EnumUtil<T> where T : struct,IConvertible
    {
        /// <summary>
        /// Get enum description
        /// </summary>
        /// <param name="enumValue"></param>
        /// <returns></returns>
        public static string GetEnumDescription(Enum enumValue)
        {
            var enumValueAsString = enumValue.ToString();
            var type = typeof(T);

            // The value is matched to a name of T by its text alone, ignoring case. A value whose
            // ToString gives a number or a comma list of flags matches no name, so the result is
            // an empty string.
            var enumName = Enum.GetNames(type)
                .Where(name => name.Equals(enumValueAsString, StringComparison.CurrentCultureIgnoreCase))
                .Select(s => s)
                .FirstOrDefault();


            if (string.IsNullOrEmpty(enumName)) return string.Empty;
            var fieldInfo = type.GetField(enumName);
            object[] attributes = fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

            return attributes.Length < 1 ? enumName : ((DescriptionAttribute)attributes[0]).Description;
        }

        /// <summary>
        /// Get Enum matched description String
        /// </summary>
        /// <param name="description"></param>
        /// <returns></returns>
        public static T GetEnumFromDescription(string description)
        {
            Type type = typeof(T);
            if (!type.IsEnum)
            {
                throw new ArgumentException(DevErrorMessgaes.MustBeEnumType);
            }

            foreach (FieldInfo field in type.GetFields())
            {
                // A member that has a description matches only by that description, with exact
                // case. Its name is never compared.
                if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (attribute.Description == description)
                    {
                        return (T)field.GetValue(null);
                    }
                }
                else
                {
                    // Members without a description match by name, with exact case.
                    if (field.Name == description)
                    {
                        return (T)field.GetValue(null);
                    }
                }
            }

            throw new ArgumentException("Not found", $"Description : {description}");
        }

        /// <summary>
        /// Get Enum Matched description, value, field name
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static T GetEnum(string value)
        {
            Type type = typeof(T);
            if (!type.IsEnum)
            {
                throw new ArgumentException(DevErrorMessgaes.MustBeEnumType);
            }
            foreach (FieldInfo field in type.GetFields())
            {
                if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (attribute.Description == value)
                    {
                        return (T)field.GetValue(null);
                    }
                }
                else
                {
                    // Name matching here ignores case. For example, with no descriptions on enum {
                    // Red = 1 }, "red", "RED" and "1" all return Red.
                    if (field.Name.Equals(value, StringComparison.OrdinalIgnoreCase))
                    {
                        return (T)field.GetValue(null);
                    }

                    // This skips the special value__ instance field, which cannot be read with a
                    // null target. Convert.ToInt32 throws OverflowException for a long-based
                    // member outside the Int32 range.
                    if (!field.IsSpecialName)
                    {
                        if (Convert.ToInt32((T)field.GetValue(null)).ToString() == value)
                        {
                            return (T)field.GetValue(null);
                        }
                    }

                }
            }
            throw new ArgumentException("Not found", $"Argument Value : {value}");
        }

        /// <summary>
        /// Get Enum None type or first type
        /// </summary>
        /// <returns></returns>
        public static T GetNoneOrDefault()
        {
            Type type = typeof(T);
            if (!type.IsEnum)
            {
                throw new ArgumentException(DevErrorMessgaes.MustBeEnumType);
            }

            // Only the static members are kept, in the order reflection returns them.
            List<FieldInfo> fieldInfoList = type.GetFields()
                .Where(field => field.IsSpecialName == false)
                .ToList();

            // The match on None is case-sensitive.
            foreach (var enumType in fieldInfoList.Where(x => x.Name == "None"))
            {
                return (T)enumType.GetValue(null);
            }

            // An enum with no members makes this index throw.
            return (T)fieldInfoList[0].GetValue(null);
        }
    }
}
