namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    using System;

    /// <summary>
    /// Define the reasons that explain the suspension of an ongoing transaction
    /// This reasons are currently used by some commands and ui elements to detect that the modification of a treenode or a ladder symbol was ocurring inside an ongoing transaction.
    /// </summary>
    public enum SuspendReason
    {
        /// <summary>
        /// Zero is the default value, so a field that was never set reads as "not suspended".
        /// </summary>
        None = 0,
        /// <summary>
        /// Values run without gaps from 0 to 13. A new reason should take 14 rather than reuse a
        /// number, because code matching on these values would confuse the old and new meanings.
        /// </summary>
        IlLine = 1,         // User is editing IL lines
        IlComment = 2,      // User is editing IL comments
        LadderSymbol = 3,   // User is editing a symbol name
        LadderDescriptor = 4,   // User is editing a symbol descriptor
        LadderComment = 5,  // User is editing a symbol comment
        RungComment = 6,  // User is editing a rungcomment
        RungName = 7,  // User is editing a rung name
        RungLabelNumber = 8,  // User is editing a rung label number

        /// <summary>
        /// Values 1 to 8 cover IL and ladder editing. POU, tree and configuration reasons continue
        /// the same sequence rather than starting a separate range.
        /// </summary>
        PouName = 9,        // User is editing a pou name
        PouComment = 10,     // User is editing a pou name comment

        TreeItem = 11,        // User is editing a tree item
        
        /// <summary>
        /// This is the only member with no inline note about what the user is editing.
        /// </summary>
        Connected = 12,
        
        /// <summary>
        /// Currently the highest value. It is listed last so that declaration order matches numeric
        /// order.
        /// </summary>
        Configuration = 13   // User is editing a configuration parameter
    }
    /// <summary>
    /// Define the transaction manager.
    /// Provide the method to create UndoRedoTransaction, suspend or restart an ongoing transaction, flush or cancel a pending transaction.
    /// Provide the method to add start or end event and create reversible change
    /// </summary>
    public interface ITransactionManager
    {
        /// <summary>
        /// Get or Set the enable state of the transaction Manager
        /// If disable, each call to CreateTransaction will return null.
        /// </summary>
        bool IsEnable { get; set; }

        /// <summary>
        /// Gets si l'on peut vider la pile d'Undo lors de la gestion des "pending transaction"
        /// </summary>
        bool CanClearUndoStack { get; set; }

        /// <summary>
        /// Create a new transaction, is none is ongoing
        /// </summary>
        /// <param name="libelle">Libelle of the transaction</param>
        /// <returns>An undoredotransaction</returns>
        UndoRedoTransaction CreateTransaction(string libelle);

        /// <summary>
        /// Add the undo and redo method to be call at start of transaction
        /// </summary>
        /// <param name="undoStartChange">undo method</param>
        /// <param name="redoEndChange">redo method</param>
        void AddStartChange(Action<ReversibleChange> undoStartChange, Action<ReversibleChange> redoEndChange);
        
        /// <summary>
        /// add the undo and redo method to be call at end of transaction
        /// </summary>
        /// <param name="undoEndChange"></param>
        /// <param name="redoEndChange"></param>
        void AddEndChange(Action<ReversibleChange> undoEndChange, Action<ReversibleChange> redoEndChange);
    }
}
