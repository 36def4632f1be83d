using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using JaldeMex.CustomerSoftware.IdqsFoundations.Action;
using JaldeMex.CustomerSoftware.IdqsFoundations.Undo;
using CommonServiceLocator;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    /// <summary>
    /// Groups ReversibleChanges into one main transaction and pushes that transaction to the undo
    /// manager as a single user action.
    /// </summary>
    public class TransactionManager : ITransactionManager
    {
        #region Fields (3) 
        private static ILogger _logger = LoggerManager.Get<TransactionManager>();
        /// <summary>
        /// This constant is not referenced anywhere in the class.
        /// </summary>
        public const int StackMaxDepth = 10;
        private readonly IUndoManager _undoManager;
        private ReversibleChange _startChange;
        private ReversibleChange _endChange;


        private UndoRedoTransaction _currentMainTransaction;
        #endregion Fields 

        #region Constructors (1) 

        public TransactionManager()
        {
            _undoManager = ServiceLocator.Current.GetInstance<IUndoManager>();
            IsEnable = true;
            CanClearUndoStack = true;
        }
        #endregion Constructors 
        public bool IsEnable { get; set; }
        public bool CanClearUndoStack { get; set; }
        #region Methods (4) 

        // Public Methods (4) 

        public UndoRedoTransaction CreateTransaction(string libelle)
        {
            if (libelle == null)
            {
                throw new ArgumentNullException("libelle");
            }

            UndoRedoTransaction transaction;
            // The first transaction created becomes the main one. Any transaction created while it
            // is open is nested under it and merges its changes into it on commit.
            if (_currentMainTransaction == null)
            {
                transaction = new UndoRedoTransaction(this, libelle);
                _currentMainTransaction = transaction;
            }
            else
            {
                transaction = new UndoRedoTransaction(this, libelle, _currentMainTransaction);
            }

            return transaction;
        }

        /// <summary>
        /// A special change can be used to keep track of all information when the undo manager block is closed.
        /// </summary>
        /// <param name="undoStartChange">An action that can have a ReversibleChange in parameter.</param>
        /// <param name="redoEndChange">An action that can have a ReversibleChange in parameter.</param>
        public void AddStartChange(Action<ReversibleChange> undoStartChange, Action<ReversibleChange> redoEndChange)
        {
            // Only one start change is kept; a later call replaces it. It stays set across
            // transactions because CloseMainTransaction does not clear it.
            _startChange = new ReversibleChange(undoStartChange, redoEndChange);
        }


        /// <summary>
        /// A special change can be used to keep track of all information when the undo manager block is closed.
        /// </summary>
        /// <param name="undoEndChange">An action that can have a ReversibleChange in parameter.</param>
        /// <param name="redoStartChange">An action that can have a ReversibleChange in parameter.</param>
        public void AddEndChange(Action<ReversibleChange> undoEndChange, Action<ReversibleChange> redoStartChange)
        {
            // Same as the start change: a single slot, reused by every later transaction.
            _endChange = new ReversibleChange(undoEndChange, redoStartChange);
        }



        /// <summary>
        /// Order of changes in the undo group: the start change, then the transaction's own
        /// changes, then the end change.
        /// </summary>
        public void CloseMainTransaction()
        {
            if (CanAddTransaction())
            {
                IUndoTransaction transaction = _undoManager.BeginAction(new UndoRedoAction(_currentMainTransaction.Libelle));
                if (_startChange != null)
                {
                    _undoManager.AddChange(_startChange);
                }
                foreach (ReversibleChange change in _currentMainTransaction.Changes)
                {
                    _undoManager.AddChange(change);
                }
                if (_endChange != null)
                {
                    _undoManager.AddChange(_endChange);
                }
                // The group is committed only when the undo manager reports an open group;
                // otherwise it is aborted.
                if (_undoManager.CurrentGroups.Count > 0)
                {
                    _logger.LogDebug("Commit transaction:" + _currentMainTransaction.Libelle);
                    transaction.Commit();
                }
                else
                {
                    _logger.LogDebug("Abort transaction:" + _currentMainTransaction.Libelle);
                    transaction.Abort();
                }
            }
            // Cleared in every case, including when nothing was recorded, so the next
            // CreateTransaction starts a new main transaction.
            _currentMainTransaction = null;
        }

        // Private Methods (1) 

        private bool CanAddTransaction()
        {
            // No undo entry is made for empty transactions, when recording is disabled, or while
            // an undo or redo is being replayed. Recording during replay would push the replay's
            // own effects onto the stack.
            return (_currentMainTransaction != null) && (_currentMainTransaction.Changes.Count > 0) && IsEnable &&
                (_undoManager.State != UndoState.Undoing) && (_undoManager.State != UndoState.Redoing);
        }
        #endregion Methods 
    }
}
