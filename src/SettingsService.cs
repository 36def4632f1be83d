/*
 * Reads typed values from the application's appSettings section. Both GetValue overloads look up
 * the raw string and hand it to ConvertGenericType. That method parses only string, int, double,
 * bool and DateTime, always using the invariant culture.
 */
using System;
using System.Configuration;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    public class SettingsService : ISettingsService
    {
        public T GetValue<T>(string key)
        {
            if (key == null)
                throw new ArgumentNullException("key");

            var value = ConfigurationManager.AppSettings[key];
            return ConvertGenericType<T>(value);
        }

        public T GetValue<T>(string key, T defaultValue)
        {
            if (key == null)
                throw new ArgumentNullException("key");

            var value = ConfigurationManager.AppSettings[key];
            return ConvertGenericType<T>(value, defaultValue);
        }

        /// <summary>
        /// A missing key yields a null value. If a non-null default was given, that default is
        /// returned before any parsing.
        /// </summary>
        T ConvertGenericType<T>(string value, object defaultValue = null)
        {
            if (value == null && defaultValue != null)
                return (T)defaultValue;

            // For example, with the invariant culture "1.5" read as double gives 1.5 on any
            // machine. A null value with no default makes the value-type conversions throw
            // InvalidCastException.
            if (typeof(T) == typeof(string))
                return (T)Convert.ChangeType(value, TypeCode.String, System.Globalization.CultureInfo.InvariantCulture);

            if (typeof(T) == typeof(int))
                return (T)Convert.ChangeType(value, TypeCode.Int32, System.Globalization.CultureInfo.InvariantCulture);

            if (typeof(T) == typeof(double))
                return (T)Convert.ChangeType(value, TypeCode.Double, System.Globalization.CultureInfo.InvariantCulture);

            if (typeof(T) == typeof(bool))
                return (T)Convert.ChangeType(value, TypeCode.Boolean, System.Globalization.CultureInfo.InvariantCulture);

            if (typeof(T) == typeof(DateTime))
                return (T)Convert.ChangeType(value, TypeCode.DateTime, System.Globalization.CultureInfo.InvariantCulture);

            // Any other T, such as long, ignores the stored text and returns the default if one
            // was given, otherwise default(T).
            if (defaultValue == null)
            {
                return default(T);
            }
            else
            {
                return (T)defaultValue;
            }
        }
    }
}
