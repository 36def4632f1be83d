/*
 * Turns a format string and its arguments into log text, dumping each argument to a string through
 * GenericDumper before formatting with the invariant culture, and renders an array of data items
 * as numbered lines.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ObjectDumper;


namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log
{
    public static class LogMessageBuilder
    {
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = 
            "Logger never throw exception")]
        public static string Build(string message, params object[] args)
        {
            // A null or empty message yields "-" even when arguments are given.
            if (string.IsNullOrEmpty(message))
                return "-";

            // Without arguments the message comes back unformatted, so braces in it stay as
            // written.
            if (args == null || args.Length == 0)
                return message;

            string result;
            try
            {
                var params1 = new List<String>(args.Length);
                foreach (var t in args)
                {
                    params1.Add(GenericDumper.Dump(t));
                }

                // Arguments arrive already dumped as strings, so numeric format specifiers such as
                // {0:N2} have no effect.
                result = string.Format(CultureInfo.InvariantCulture, message, params1.ToArray());
            }
            catch (Exception e)
            {
                // Any failure while dumping or formatting, such as {2} with only two arguments,
                // becomes a marker string so the caller never sees an exception.
                result = "#[Error when Dump args " + e.ToString() + "]#";
            }

            return result;
        }

        internal static string DumpData(object[] datas)
        {
            if (datas != null && datas.Length > 0)
            {
                var result = new StringBuilder();
                for (var index = 0; index < datas.Length; index++)
                {
                    var data = datas[index];
                    // Each item goes on its own line after a leading newline, e.g. two items give
                    // newline, data[#0]:first, newline, data[#1]:second; null or empty input gives
                    // an empty string.
                    result.AppendFormat("{0}data[#{1}]:{2}", System.Environment.NewLine, index, GenericDumper.Dump(data));
                }
                return result.ToString(); ;
            }

            return string.Empty;
        }
    }
}
