using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ObjectDumper
{
    /// <summary>
    /// Writes a value as ¤[name=>value], formatted with the writer's FormatProvider; an object is
    /// written one level deep.
    /// </summary>
    public static class SimpleDumper
    {
        /// <summary>
        /// Writes ¤[name=>value]: a simple value formatted, a collection as its items and any other
        /// object as its public readable properties, {Name=value, ...}.
        /// </summary>
        public static void Dump(object value, string name, TextWriter writer)
        {
            writer.Write("¤[{0}=>", name);
            if (value == null || IsSimple(value))
            {
                writer.Write(Format(value, writer));
            }
            else if (value is IEnumerable)
            {
                var items = new List<string>();
                foreach (var item in (IEnumerable)value)
                    items.Add(Format(item, writer));
                writer.Write("[{0}]", string.Join(", ", items));
            }
            else
            {
                var properties = new List<string>();
                foreach (PropertyInfo property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (property.CanRead && property.GetIndexParameters().Length == 0)
                        properties.Add(property.Name + "=" + Format(property.GetValue(value, null), writer));
                }
                writer.Write("{{{0}}}", string.Join(", ", properties));
            }
            writer.Write("]");
        }

        private static bool IsSimple(object value)
        {
            return value.GetType().IsPrimitive || value is string || value is Enum || value is decimal || value is DateTime;
        }

        private static string Format(object value, TextWriter writer)
        {
            return value == null ? "null" : Convert.ToString(value, writer.FormatProvider);
        }
    }
}
