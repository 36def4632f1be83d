/*
 * Base for named loggers: the constructor rejects a null, empty or whitespace name with
 * ArgumentNullException, the four Log methods do nothing unless overridden, and each derived class
 * must report which levels are enabled.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log
{
    public abstract class BaseLogger : ILogger
    {
        protected BaseLogger(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentNullException("name");

            this.Name = name;
        }

        public String Name { get; private set; }

        /// <summary>
        /// Empty by default, so a subclass overriding only some levels silently drops the others.
        /// </summary>
        public virtual void LogDebug(string message, params object[] args) { }

        public virtual void LogInfo(string message, params object[] args) { }

        public virtual void LogWarn(string message, params object[] args) { }

        public virtual void LogError(string message, params object[] args) { }

        public abstract bool IsDebugEnabled { get; }
        public abstract bool IsInfoEnabled { get; }
        public abstract bool IsWarnEnabled { get; }
        public abstract bool IsErrorEnabled { get; }

    }
}
