using System;
using System.Linq;
using System.ComponentModel;
using System.Reflection;

namespace SOLRELIO.Util
{
    /// <summary>
    /// provides a utility methods used on Enum types.
    /// 
    /// </summary>
    /// <remarks></remarks>
    public class EnumUtility
    {
        /// <summary>
        /// Gets the enum description. 
        /// Returns description from type Description attribute rather than type, otherwise type
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Description attribute in enum</returns>
        public static string GetEnumDescription(Enum value)
        {
            // Values not matching one named field, like combined flags, give no FieldInfo and fi
            // throws here.
            FieldInfo fi = value.GetType().GetField(value.ToString());

            DescriptionAttribute[] attributes =
                (DescriptionAttribute[])fi.GetCustomAttributes(
                typeof(DescriptionAttribute), false);

            // Falls back to the field name when no Description attribute is present.
            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }
    }
}
