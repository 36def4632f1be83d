/*
 * Serves the tests as the process-wide service locator. Each Host creates one UndoManager and one
 * TransactionManager and returns one of them for every lookup. Constructing a new Host replaces
 * the previously registered locator.
 */
using System;
using System.Collections.Generic;
using CommonServiceLocator;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.CustomerSoftware.IdqsFoundations.Undo;
using Xunit;

// LoggerManager, LifecycleObserver, ContextHelper, CommonDispatcher and the service locator keep
// static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Tests
{
    /// <summary>
    /// The host's part: answers IUndoManager and ITransactionManager with one instance each.
    /// </summary>
    public class Host : ServiceLocatorImplBase
    {
        public Host()
        {
            UndoManager = new UndoManager();
            // The locator is registered between the two constructions. Anything
            // TransactionManager's constructor resolves through ServiceLocator therefore already
            // finds this host and its UndoManager.
            ServiceLocator.SetLocatorProvider(() => this);
            TransactionManager = new TransactionManager();
        }

        public UndoManager UndoManager { get; private set; }

        public TransactionManager TransactionManager { get; private set; }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            // Every other service type is answered with the TransactionManager, whatever the key.
            if (serviceType == typeof(IUndoManager))
                return UndoManager;
            return TransactionManager;
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            // Returns a one-element array holding the same instance DoGetInstance would return.
            return new[] { DoGetInstance(serviceType, null) };
        }
    }
}
