namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Extensions
{
    using CommonServiceLocator;

    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
    using JaldeMex.CustomerSoftware.IdqsFoundations.Undo;

    /// <summary>
    /// This class add undo related extension
    /// </summary>
    public static class UndoManagerExtensions
    {
        /// <summary>
        /// Clear the undo manager's stack, only if the transaction manager
        /// allows the undo stack to be cleared.
        /// </summary>
        /// <param name="undoManager">The undo manager to clear.</param>
        public static void ClearStack(this IUndoManager undoManager)
        {
            // Managers of any other type are ignored without error.
            UndoManager globalUndoManager = undoManager as UndoManager;
            if (globalUndoManager != null)
            {
                // The transaction manager is fetched from the service locator on each call and
                // decides whether the history may be cleared.
                if (ServiceLocator.Current.GetInstance<ITransactionManager>().CanClearUndoStack == true)
                {
                    globalUndoManager.Clear();
                    // After a clear, the maximum depth is set to 10 whatever it was before.
                    globalUndoManager.MaxDepth = 10;
                }
            }
        }
    }
}
