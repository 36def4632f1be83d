/*
 * Extension method that renders any value as log text, writing through SimpleDumper into a
 * StringWriter fixed to the en-US culture so numbers and dates format the same whatever the
 * machine's culture.
 */
using System;
using System.IO;
using System.Globalization;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ObjectDumper
{
    public static class GenericDumper
    {
        private static readonly CultureInfo _neutralLanguage = new CultureInfo("en-us");
        public static CultureInfo NeutralLanguage { get { return _neutralLanguage; } }

        #region public methode
        public static string Dump<T>(this T parent)
        {
            // Uses the static type: a null passed as object, as LogMessageBuilder does, gives
            // "¤[System.Object=>null]".
            if(parent == null)
                return string.Format(NeutralLanguage , "¤[{0}=>null]" , typeof(T));

            var sw = new StringWriter(NeutralLanguage);
            try
            {
                // The label is the static type's short name, so object-typed arguments are
                // labelled "Object".
                SimpleDumper.Dump(parent, typeof(T).Name, sw);
                return sw.ToString();
            }
            finally
            {
                if (sw != null)
                {
                    ((IDisposable)sw).Dispose();
                }
            }
        }
        #endregion
    }
}
