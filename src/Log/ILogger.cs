using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log
{
    /// <summary>
    /// A named logger that reports which levels it writes.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// The logger's name, its category.
        /// </summary>
        String Name { get; }

        /// <summary>
        /// True when debug messages are written.
        /// </summary>
        bool IsDebugEnabled { get; }

        /// <summary>
        /// True when information messages are written.
        /// </summary>
        bool IsInfoEnabled { get; }

        /// <summary>
        /// True when warnings are written.
        /// </summary>
        bool IsWarnEnabled { get; }

        /// <summary>
        /// True when errors are written.
        /// </summary>
        bool IsErrorEnabled { get; }

        /// <summary>
        /// Writes a debug message.
        /// </summary>
        void LogDebug(string message, params object[] args);

        /// <summary>
        /// Writes an information message.
        /// </summary>
        void LogInfo(string message, params object[] args);

        /// <summary>
        /// Writes a warning.
        /// </summary>
        void LogWarn(string message, params object[] args);

        /// <summary>
        /// Writes an error.
        /// </summary>
        void LogError(string message, params object[] args);
    }
}
