// Stand-in for the outside IdqsFoundations library's undo manager, which no registry serves.
using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.IdqsFoundations.Action;
using JaldeMex.CustomerSoftware.IdqsFoundations.Change;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Undo
{
    /// <summary>
    /// What the undo manager is doing.
    /// </summary>
    public enum UndoState
    {
        /// <summary>
        /// Neither undoing nor redoing.
        /// </summary>
        Idle,

        /// <summary>
        /// A group is being reverted.
        /// </summary>
        Undoing,

        /// <summary>
        /// A group is being applied again.
        /// </summary>
        Redoing
    }

    /// <summary>
    /// An open group of changes.
    /// </summary>
    public interface IUndoTransaction
    {
        /// <summary>
        /// Closes the group and keeps it on the undo stack.
        /// </summary>
        void Commit();

        /// <summary>
        /// Closes the group and drops its changes.
        /// </summary>
        void Abort();
    }

    /// <summary>
    /// Records groups of changes and undoes or redoes them.
    /// </summary>
    public interface IUndoManager
    {
        /// <summary>
        /// The groups still open.
        /// </summary>
        IReadOnlyCollection<IUndoTransaction> CurrentGroups { get; }

        /// <summary>
        /// What the manager is doing.
        /// </summary>
        UndoState State { get; }

        /// <summary>
        /// Opens a group for the given action.
        /// </summary>
        IUndoTransaction BeginAction(IAction action);

        /// <summary>
        /// Adds a change to the innermost open group.
        /// </summary>
        void AddChange(IReversibleChange change);
    }

    /// <summary>
    /// Keeps committed groups on an undo stack no deeper than MaxDepth.
    /// </summary>
    public class UndoManager : IUndoManager
    {
        private readonly List<UndoGroup> _openGroups = new List<UndoGroup>();
        private readonly List<UndoGroup> _undoStack = new List<UndoGroup>();
        private readonly Stack<UndoGroup> _redoStack = new Stack<UndoGroup>();

        /// <summary>
        /// Creates an empty manager.
        /// </summary>
        public UndoManager()
        {
            MaxDepth = 100;
            State = UndoState.Idle;
        }

        /// <summary>
        /// The most groups kept on the undo stack; the oldest go first.
        /// </summary>
        public int MaxDepth { get; set; }

        /// <summary>
        /// What the manager is doing.
        /// </summary>
        public UndoState State { get; private set; }

        /// <summary>
        /// The groups still open.
        /// </summary>
        public IReadOnlyCollection<IUndoTransaction> CurrentGroups
        {
            get
            {
                return _openGroups;
            }
        }

        /// <summary>
        /// Opens a group for the given action.
        /// </summary>
        public IUndoTransaction BeginAction(IAction action)
        {
            UndoGroup group = new UndoGroup(this);
            _openGroups.Add(group);
            return group;
        }

        /// <summary>
        /// Adds a change to the innermost open group.
        /// </summary>
        public void AddChange(IReversibleChange change)
        {
            if (_openGroups.Count == 0)
            {
                throw new InvalidOperationException("No open group");
            }
            _openGroups[_openGroups.Count - 1].Changes.Add(change);
        }

        /// <summary>
        /// Reverts the last committed group, its changes in reverse order.
        /// </summary>
        public void Undo()
        {
            if (_undoStack.Count == 0)
            {
                return;
            }
            UndoGroup group = _undoStack[_undoStack.Count - 1];
            _undoStack.RemoveAt(_undoStack.Count - 1);
            State = UndoState.Undoing;
            try
            {
                for (int i = group.Changes.Count - 1; i >= 0; i--)
                {
                    group.Changes[i].Revert();
                }
            }
            finally
            {
                State = UndoState.Idle;
            }
            _redoStack.Push(group);
        }

        /// <summary>
        /// Applies again the last undone group, its changes in order.
        /// </summary>
        public void Redo()
        {
            if (_redoStack.Count == 0)
            {
                return;
            }
            UndoGroup group = _redoStack.Pop();
            State = UndoState.Redoing;
            try
            {
                foreach (IReversibleChange change in group.Changes)
                {
                    change.Apply();
                }
            }
            finally
            {
                State = UndoState.Idle;
            }
            _undoStack.Add(group);
        }

        /// <summary>
        /// Empties the undo and redo stacks.
        /// </summary>
        public void Clear()
        {
            _undoStack.Clear();
            _redoStack.Clear();
        }

        private void Close(UndoGroup group, bool keep)
        {
            _openGroups.Remove(group);
            if (keep)
            {
                _undoStack.Add(group);
                _redoStack.Clear();
                while (_undoStack.Count > MaxDepth)
                {
                    _undoStack.RemoveAt(0);
                }
            }
        }

        private class UndoGroup : IUndoTransaction
        {
            private readonly UndoManager _manager;

            public UndoGroup(UndoManager manager)
            {
                _manager = manager;
                Changes = new List<IReversibleChange>();
            }

            public List<IReversibleChange> Changes { get; private set; }

            public void Commit()
            {
                _manager.Close(this, true);
            }

            public void Abort()
            {
                _manager.Close(this, false);
            }
        }
    }
}
