/*
 * Groups reversible changes into one undo step, optionally nested under a parent transaction.
 * Changes are collected locally. A nested transaction hands its changes to its parent on Commit,
 * while a root transaction's Commit or Abort asks TransactionManager to close the main
 * transaction. So changes reach the undo stack only when the root closes. Disposing commits, which
 * makes a using block commit by default.
 */
using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.IdqsFoundations.Undo;
using CommonServiceLocator;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    public class UndoRedoTransaction : IDisposable
    {
        #region Fields (4) 

        private readonly IUndoManager _undoManager;
        private readonly TransactionManager _transactionManager;
        private readonly List<ReversibleChange> _changes;
        /// <summary>
        /// Null for the root. TransactionManager passes its current main transaction here for
        /// nested ones.
        /// </summary>
        private readonly UndoRedoTransaction _parent;
        private string _libelle;
        private bool _isAborted;
        private bool _isCommitted;
        #endregion Fields 

        #region Constructors (2) 

        public UndoRedoTransaction(TransactionManager transactionManager, string libelle) : this(transactionManager, libelle, null)
        {
        }

        public UndoRedoTransaction(TransactionManager transactionManager, string libelle, UndoRedoTransaction parent)
        {
            _transactionManager = transactionManager;
            _libelle = libelle;
            _parent = parent;
            _undoManager = ServiceLocator.Current.GetInstance<IUndoManager>();
            _changes = new List<ReversibleChange>();
            _isAborted = false;
        }
        #endregion Constructors 
        public UndoRedoTransaction Parent
        {
            get
            {
                return _parent;
            }
        }
        public string Libelle
        {
            get
            {
                return _libelle;
            }
        }
        public IList<ReversibleChange> Changes
        {
            get
            {
                return _changes;
            }
        }

        #region Methods (6) 

        // Public Methods (6) 

        public ReversibleChange AddChange(Action<ReversibleChange> undo, Action<ReversibleChange> redo, IDictionary<string, object> context = null)
        {
            if (undo == null)
            {
                throw new ArgumentNullException("undo");
            }
            if (redo == null)
            {
                throw new ArgumentNullException("redo");
            }
            // While recording is disabled or the undo manager is undoing or redoing, nothing is
            // recorded and the caller receives null instead of a change.
            if (!CanAddChange())
            {
                return null;
            }
            var change = new ReversibleChange(undo, redo);
            // The context is snapshotted now, at add time, not when the change is later applied or
            // reverted.
            if (context != null)
            {
                change.AddToContext(context);
            }
            _changes.Add(change);
            return change;
        }

        public void Commit()
        {
            // A second commit, such as the using block's after an explicit one, does nothing.
            if (!_isAborted && !_isCommitted)
            {
                _isCommitted = true;
                // TransactionManager then pushes the accumulated changes to the undo manager, or
                // pushes nothing if the list is empty.
                if (_parent == null)
                {
                    _transactionManager.CloseMainTransaction();
                }
                else
                {
                    // The changes are appended to the parent in their recorded order, after any
                    // changes the parent already holds.
                    foreach (ReversibleChange change in _changes)
                    {
                        _parent.Changes.Add(change);
                    }
                }
            }
        }

        /// <summary>
        /// For a nested transaction, its changes are discarded and the parent is untouched. For a
        /// root, the cleared list leaves TransactionManager nothing to push, and it resets its
        /// current main transaction.
        /// </summary>
        public void Abort()
        {
            _changes.Clear();
            _isAborted = true;
            if (_parent == null)
            {
                _transactionManager.CloseMainTransaction();
            }
        }

        public void RenameTransaction(string libelle)
        {
            _libelle = libelle;
        }

        /// <summary>
        /// A using block therefore commits on exit unless Abort was called first, since an aborted
        /// transaction ignores Commit.
        /// </summary>
        public void Dispose()
        {
            Commit();
        }


        // Private Methods (1) 

        private bool CanAddChange()
        {
            return _transactionManager.IsEnable && (_undoManager.State != UndoState.Undoing) && (_undoManager.State != UndoState.Redoing);
        }

        #endregion Methods 
    }
}
