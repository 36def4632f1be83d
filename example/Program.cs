/*
 * Main sets up the host services before anything else, because ServiceLocator.Current only reaches
 * Locator through the provider installed here. The rename then runs inside a transaction whose two
 * delegates read the old and new names from a context dictionary. Main takes the UndoManager that
 * Locator hands out and casts it back to its concrete type to call Undo and Redo. The static _name
 * is the only state that Main and the delegates share, so each printed line shows what the
 * previous step left in it.
 */
using System;
using System.Collections.Generic;
using CommonServiceLocator;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.CustomerSoftware.IdqsFoundations.Undo;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Example
{
    /// <summary>
    /// Does the host application's part, a service locator and a logger manager, then renames
    /// through a transaction and undoes and redoes the rename.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Written directly by Main and by the change delegates, so undo and redo show up in the
        /// later Console lines.
        /// </summary>
        private static string _name;

        /// <summary>
        /// Renames from the first word to the second, then undoes and redoes the rename.
        /// </summary>
        public static int Main(string[] args)
        {
            // With fewer than two words, Main returns exit code 1 before any logger or locator is
            // installed.
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: Example <first name> <second name>");
                return 1;
            }

            // The object is not stored; its constructor makes it LoggerManager.Instance, and that
            // assignment is the only effect needed.
            new ConsoleLoggerManager();
            var locator = new Locator();
            // Must come before the first use of ServiceLocator.Current, which calls this provider
            // to reach the locator.
            ServiceLocator.SetLocatorProvider(() => locator);

            _name = args[0];
            ITransactionManager transactionManager = ServiceLocator.Current.GetInstance<ITransactionManager>();
            using (UndoRedoTransaction transaction = transactionManager.CreateTransaction("Rename"))
            {
                // The names are copied into the context now, so the delegates do not depend on
                // args or on _name when they run later.
                var context = new Dictionary<string, object> { { "OldName", _name }, { "NewName", args[1] } };
                // The first delegate puts OldName back into _name and the second puts NewName.
                transaction.AddChange(c => _name = c.GetFromContext<string>("OldName"), c => _name = c.GetFromContext<string>("NewName"), context);
                // The new name is set here directly, so the line after the block prints args[1]
                // without relying on either delegate.
                _name = args[1];
            }
            Console.WriteLine("After commit: {0}", _name);

            // IUndoManager has no Undo or Redo, so the cast is needed; it succeeds because Locator
            // always answers this interface with its one UndoManager.
            var undoManager = (UndoManager)ServiceLocator.Current.GetInstance<IUndoManager>();
            // Undo takes the last committed group off the undo stack and reverts its changes in
            // reverse order; with an empty stack it returns and changes nothing.
            undoManager.Undo();
            Console.WriteLine("After undo: {0}", _name);
            // Redo reapplies the group that Undo pushed onto the redo stack, with its changes in
            // their original order.
            undoManager.Redo();
            Console.WriteLine("After redo: {0}", _name);
            return 0;
        }

        /// <summary>
        /// Answers IUndoManager with one UndoManager and ITransactionManager with one
        /// TransactionManager.
        /// </summary>
        private class Locator : ServiceLocatorImplBase
        {
            /// <summary>
            /// The same instance answers every IUndoManager request, so Main's cast works on the
            /// instance that was handed out before.
            /// </summary>
            private readonly UndoManager _undoManager = new UndoManager();
            private TransactionManager _transactionManager;

            protected override object DoGetInstance(Type serviceType, string key)
            {
                if (serviceType == typeof(IUndoManager))
                {
                    return _undoManager;
                }
                if (serviceType == typeof(ITransactionManager))
                {
                    // Made on first request, once this locator is the current one.
                    if (_transactionManager == null)
                    {
                        _transactionManager = new TransactionManager();
                    }
                    return _transactionManager;
                }
                // Any other service type gets null.
                return null;
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                // Always a one-element array, which holds null for a type DoGetInstance does not
                // know.
                return new[] { DoGetInstance(serviceType, null) };
            }
        }

        /// <summary>
        /// Gives every category a logger that writes to the console.
        /// </summary>
        private class ConsoleLoggerManager : LoggerManager
        {
            public ConsoleLoggerManager()
            {
                Instance = this;
            }

            /// <summary>
            /// Each call returns a new ConsoleLogger named after the category.
            /// </summary>
            protected override ILogger Found(string category)
            {
                return new ConsoleLogger(category);
            }
        }

        /// <summary>
        /// Writes every level to the console with the logger's name.
        /// </summary>
        private class ConsoleLogger : BaseLogger
        {
            public ConsoleLogger(string name) : base(name)
            {
            }

            /// <summary>
            /// Every level is reported as enabled, so no message is filtered out.
            /// </summary>
            public override bool IsDebugEnabled { get { return true; } }
            public override bool IsInfoEnabled { get { return true; } }
            public override bool IsWarnEnabled { get { return true; } }
            public override bool IsErrorEnabled { get { return true; } }

            public override void LogDebug(string message, params object[] args)
            {
                Write("Debug", message, args);
            }

            public override void LogInfo(string message, params object[] args)
            {
                Write("Info", message, args);
            }

            public override void LogWarn(string message, params object[] args)
            {
                Write("Warn", message, args);
            }

            public override void LogError(string message, params object[] args)
            {
                Write("Error", message, args);
            }

            private void Write(string level, string message, object[] args)
            {
                // For example, LogInfo("Saved") on a logger named Core prints "[Info] Core:
                // Saved", with the message first built from its arguments.
                Console.WriteLine("[{0}] {1}: {2}", level, Name, LogMessageBuilder.Build(message, args));
            }
        }
    }
}
