/*
 * Names a logger category for a class; several may be applied, derived classes inherit them, and a
 * null, empty or whitespace category throws ArgumentNullException.
 */
using System;
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true,
        Inherited = true)]
    public sealed class LoggerCategoryAttribute : Attribute
    {
        private readonly string _loggerCategory;

        public LoggerCategoryAttribute(string category)
        {
            if (string.IsNullOrWhiteSpace(category))
                throw new ArgumentNullException("category");

            this._loggerCategory = category;
        }

        public string Category
        {
            get { return _loggerCategory; }
        }
    }
}
