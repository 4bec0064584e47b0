using System;
using System.Linq;
using System.Reflection;

namespace ZALNETRO.Utils
{
    /// <summary>
    /// The name an enum member has outside the program (a configuration key).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class RealNameAttribute : Attribute
    {
        public string RealName { get; }

        public RealNameAttribute(string realName)
        {
            RealName = realName;
        }
    }

    public static class EnumHelper
    {
        /// <summary>
        /// The member whose [RealName] is realName, else the member of that name; throws ArgumentException when none.
        /// </summary>
        public static T GetValueByRealName<T>(string realName) where T : struct
        {
            var field = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(f => f.GetCustomAttribute<RealNameAttribute>()?.RealName == realName);
            return field != null ? (T)field.GetValue(null) : (T)Enum.Parse(typeof(T), realName);
        }
    }
}
