/*
 * Logger that forwards each call to a set of per-category loggers; LoggerManager builds one for
 * classes carrying several category attributes. A level counts as enabled when any inner logger
 * has it enabled. Each Log call reaches only the inner loggers that have that level enabled, and
 * passes the message and arguments unchanged, so formatting happens once in each inner logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log
{
    public sealed class MultiplesCategoriesLogger : ILogger
    {
        
        /// <summary>
        /// Keyed by category name; the dictionary given to the constructor is kept by reference, so
        /// later changes the caller makes to it show up here.
        /// </summary>
        private Dictionary<string, ILogger> _baseLoggers;
        
        public MultiplesCategoriesLogger(string name, Dictionary<string, ILogger> baseLoggers)
        {
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentNullException("name");
            if (baseLoggers == null)
                throw new ArgumentNullException("baseLoggers");

            this.Name = name;
            this._baseLoggers = baseLoggers;
        }

        public String Name
        {
            get;
            private set;
        }

        /// <summary>
        /// Evaluated on each read, so it follows changes in the inner loggers' levels.
        /// </summary>
        public bool IsDebugEnabled
        {
            get { return _baseLoggers.Values.Any(b => b.IsDebugEnabled); }
        }

        public bool IsInfoEnabled
        {
            get { return _baseLoggers.Values.Any(b => b.IsInfoEnabled); }
        }

        public bool IsWarnEnabled
        {
            get { return _baseLoggers.Values.Any(b => b.IsWarnEnabled); }
        }

        public bool IsErrorEnabled
        {
            get { return _baseLoggers.Values.Any(b => b.IsErrorEnabled); }
        }

        public void LogDebug(string message = null, params object[] args)
        {
            // Example: with inner logger A that has debug on and B that has it off, IsDebugEnabled
            // is true and LogDebug writes only to A; with none enabled nothing is written.
            var loggers = _baseLoggers.Values.Where(b => b.IsDebugEnabled).Select(bl => bl);
            if (loggers != null)    
                foreach (var logger in loggers)
                    logger.LogDebug(message, args);
        }

        public void LogInfo(string message, params object[] args)
        {
            var loggers = _baseLoggers.Values.Where(b => b.IsInfoEnabled);
            foreach (var logger in loggers)
                logger.LogInfo(message, args);
        }

        public void LogWarn(string message, params object[] args)
        {
            var loggers = _baseLoggers.Values.Where(b => b.IsWarnEnabled);
            foreach (var logger in loggers)
                logger.LogWarn(message, args);
        }

        public void LogError(string message, params object[] args)
        {
            var loggers = _baseLoggers.Values.Where(b => b.IsErrorEnabled);
            foreach (var logger in loggers)
                logger.LogError(message, args);
        }
    }
}
