namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// It manages pending additions and removals to an IEnumerable
    /// </summary>
    /// <typeparam name="TI">Type of object <see cref="ICollection&lt;T&gt;"></see></typeparam>
    public class DelayedCollectionChanger<TI>
    {
        /// <summary>
        /// The delay is kept between 10 milliseconds and one hour by the constructor checks.
        /// </summary>
        private readonly TimeSpan _waitDuration;
        /// <summary>
        /// Held weakly so this changer does not keep the collection alive; every access must handle
        /// a null target.
        /// </summary>
        private readonly WeakReference<ICollection<TI>> _weakReferenceCollection;
        /// <summary>
        /// Net pending count per item: positive means that many adds, negative that many removes,
        /// zero means they cancel out.
        /// </summary>
        private readonly ConcurrentDictionary<TI, int> _pipedModifications = new ConcurrentDictionary<TI, int>();
        /// <summary>
        /// Signalled to cancel a waiting commit task; each new delayed request sets it and then
        /// resets it before starting its own wait.
        /// </summary>
        private readonly ManualResetEvent _actionEvent = new ManualResetEvent(false);
        /// <summary>
        /// Counts the delayed requests, so that a waiting commit task that missed the signal of a
        /// newer request still sees it.
        /// </summary>
        private int _requestCount;
        private readonly object _syncRoot = new object();

        /// <summary>
        /// Raised with the referenced collection as sender, not this changer.
        /// </summary>
        private event EventHandler<EventArgs> _referencedCollectionUpdated;

        /// <summary>
        /// Initializes a new instance of the DelayedCollectionChanger class.
        /// </summary>
        /// <param name="referenceCollection">Referenced collection</param>
        /// <param name="waitDuration">Specifies the period of time when no
        /// change will receive until changes are accepted </param>
        public DelayedCollectionChanger(IList<TI> referenceCollection, TimeSpan waitDuration)
        {
            if (referenceCollection == null)
            {
                throw new ArgumentNullException("referenceCollection");
            }
            if (waitDuration.TotalMilliseconds < 10)
            {
                throw new ArgumentOutOfRangeException("waitDuration", "waitDuration must be more than 10 milliseconds");
            }
            if (waitDuration.TotalHours > 1)
            {
                throw new ArgumentOutOfRangeException("waitDuration", "waitDuration must be less than one hour");
            }

            this._waitDuration = waitDuration;
            this._weakReferenceCollection = WeakReference<ICollection<TI>>.Create(referenceCollection);
        }

        /// <summary>
        /// Event triggered when the referenced collection is updated :
        /// Add, Remove, Insert,...
        /// </summary>
        public event EventHandler<EventArgs> ReferencedCollectionUpdated
        {
            add
            {
                // A handler with the same target and method name is ignored, so subscribing twice
                // still gives one call per update.
                if (this._referencedCollectionUpdated != null && _referencedCollectionUpdated.GetInvocationList()
                            .Any(s => object.ReferenceEquals(s.Target, value.Target) && s.Method.Name == value.Method.Name))
                {
                    return;
                }
                this._referencedCollectionUpdated += value;
            }

            remove
            {
                this._referencedCollectionUpdated -= value;
            }
        }

        /// <summary>
        /// Raise the event for ReferencedCollectionUpdated
        /// </summary>
        protected void RaiseReferencedCollectionUpdated()
        {
            if (this._referencedCollectionUpdated != null)
            {
                this._referencedCollectionUpdated(this.ReferenceCollection, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets the referenced collection.
        /// </summary>
        public ICollection<TI> ReferenceCollection
        {
            // Null once the referenced collection has been collected.
            get { return this._weakReferenceCollection.Instance; }
        }

        /// <summary>
        /// Clear the current pending operation pipe.
        /// </summary>
        private void ClearPipe()
        {
            lock (this._syncRoot)
            {
                if (this._pipedModifications != null && this._pipedModifications.Count > 0)
                {
                    this._pipedModifications.Clear();
                    // Wakes any waiting commit task so it drops out without applying the cleared
                    // changes.
                    this._actionEvent.Set();
                }
            }
        }

        /// <summary>
        /// Items with a positive net count, taken as a snapshot array.
        /// </summary>
        public IList<TI> PendingAdd()
        {
            return this._pipedModifications
                .Where(n => n.Value > 0)
                .Select(n => n.Key).ToArray();
        }

        /// <summary>
        /// Items with a negative net count, taken as a snapshot array.
        /// </summary>
        public IList<TI> PendingRemove()
        {
            return this._pipedModifications
                .Where(n => n.Value < 0)
                .Select(n => n.Key).ToArray();
        }

        /// <summary>
        /// Clear the pending additions and removals
        /// </summary>
        public void ClearPending()
        {
            this.ClearPipe();
        }

        /// <summary>
        /// Clear the referenced collection and the pending operations
        /// </summary>
        public void ClearCollection()
        {
            ICollection<TI> referenceCollection = this.ReferenceCollection;
            if (referenceCollection != null)
            {
                lock (this._syncRoot)
                {
                    // The pipe is emptied before the collection so that no pending add comes back
                    // after the clear.
                    this.ClearPipe();
                    referenceCollection.Clear();
                }
            }
            // Raised even when the collection has already been collected.
            this.RaiseReferencedCollectionUpdated();
        }

        /// <summary>
        /// Add an item to the referenced collection
        /// </summary>
        /// <param name="item">Item to add</param>
        public void Add(TI item)
        {
            if (object.ReferenceEquals(item, null))
            {
                throw new ArgumentNullException("item");
            }
            ICollection<TI> referenceCollection = this.ReferenceCollection;
            if (referenceCollection != null)
            {
                lock (this._syncRoot)
                {
                    // Pending delayed changes are applied first so that the direct change sees the
                    // current state; no event is raised for them here.
                    this.Flush(false);
                    // Duplicates are skipped and no update event is raised for them.
                    if (referenceCollection.Contains(item))
                    {
                        return;
                    }
                    referenceCollection.Add(item);
                }
            }
            this.RaiseReferencedCollectionUpdated();
        }

        /// <summary>
        /// Remove an item from the referenced collection
        /// </summary>
        /// <param name="item">Item to remove</param>
        public void Remove(TI item)
        {
            if (object.ReferenceEquals(item, null))
            {
                throw new ArgumentNullException("item");
            }
            ICollection<TI> referenceCollection = this.ReferenceCollection;
            if (referenceCollection != null)
            {
                lock (this._syncRoot)
                {
                    this.Flush(false);
                    if (!referenceCollection.Contains(item))
                    {
                        return;
                    }
                    referenceCollection.Remove(item);
                }
            }
            this.RaiseReferencedCollectionUpdated();
        }

        /// <summary>
        /// Add a collection of items to the referenced collection.
        /// </summary>
        /// <param name="items">Items to add</param>
        public void AddRange(IEnumerable<TI> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            ICollection<TI> referenceCollection = this.ReferenceCollection;
            if (referenceCollection != null)
            {
                lock (this._syncRoot)
                {
                    this.Flush(false);
                    foreach (TI item in items)
                    {
                        // Unlike Add, no duplicate check is made here, so an item may be added
                        // more than once.
                        referenceCollection.Add(item);
                    }
                }
            }
            this.RaiseReferencedCollectionUpdated();
        }

        /// <summary>
        /// Remove a collection of items from the referenced collection
        /// </summary>
        /// <param name="items">Items to remove</param>
        public void RemoveRange(IEnumerable<TI> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            bool removed = false;
            ICollection<TI> referenceCollection = this.ReferenceCollection;
#pragma warning disable 1591
            if (referenceCollection != null)
            {
                lock (this._syncRoot)
                {
                    this.Flush(false);
                    foreach (TI item in items)
                    {
                        if (referenceCollection.Contains(item))
                        {
                            referenceCollection.Remove(item);
                            removed = true;
                        }
                    }
                }
            }
#pragma warning restore 1591
            // The event is raised only when at least one item was actually removed.
            if (removed)
            {
                this.RaiseReferencedCollectionUpdated();
            }
        }

        /// <summary>
        /// Request to add an item to the referenced collection
        /// </summary>
        /// <param name="item">Item to add</param>
        public void AddDelayed(TI item)
        {
            lock (this._syncRoot)
            {
                if (this.PipeAddDelayed(item))
                {
                    this.WaitToProcess();
                }
            }
        }

        private bool PipeAddDelayed(TI item)
        {
            lock (this._syncRoot)
            {
                // Repeated requests build up; adding twice then removing once leaves a net count
                // of +1.
                if (this._pipedModifications.ContainsKey(item))
                {
                    ++this._pipedModifications[item];
                    return true;
                }

                this._pipedModifications[item] = 1;
                return true;
            }
        }

        /// <summary>
        /// Request to add a collection of items to the referenced collection
        /// </summary>
        /// <param name="items">Items to add</param>
        public void AddRangeDelayed(IEnumerable<TI> items)
        {
            if (items == null)
            {
                return;
            }
            lock (this._syncRoot)
            {
                bool accepted = false;
                foreach (TI item in items)
                {
                    // PipeAddDelayed always returns true, so any non-empty input starts a wait.
                    accepted |= this.PipeAddDelayed(item);
                }
                if (accepted)
                {
                    this.WaitToProcess();
                }
            }
        }

        /// <summary>
        /// Request to remove an item from the referenced collection
        /// </summary>
        /// <param name="item">Item to remove</param>
        public void RemoveDelayed(TI item)
        {
            if (object.ReferenceEquals(item, null))
            {
                return;
            }
            lock (this._syncRoot)
            {
                if (this.PipeRemoveDelayed(item))
                {
                    this.WaitToProcess();
                }
            }
        }

        /// <summary>
        /// Request to remove a collection of items from the referenced collection
        /// </summary>
        /// <param name="items">Items to remove</param>
        public void RemoveRangeDelayed(IEnumerable<TI> items)
        {
            if (items == null)
            {
                return;
            }
            lock (this._syncRoot)
            {
                bool accepted = false;
                foreach (TI item in items)
                {
                    accepted |= this.PipeRemoveDelayed(item);
                }
                if (accepted)
                {
                    this.WaitToProcess();
                }
            }
        }

        private bool PipeRemoveDelayed(TI item)
        {
            lock (this._syncRoot)
            {
                if (this._pipedModifications.ContainsKey(item))
                {
                    --this._pipedModifications[item];
                    return true;
                }
                // A remove is queued only for an item already in the collection, unless the item
                // already has a pending count; with the collection collected, nothing is queued.
                ICollection<TI> referenceCollection = this.ReferenceCollection;
                if (referenceCollection != null && referenceCollection.Contains(item))
                {
                    this._pipedModifications[item] = -1;
                    return true;
                }
                return false;
            }
        }

        private void WaitToProcess()
        {
            //Resets the timer acccording to latest change
            this._actionEvent.Set();
            // The Set may wake the previous waiter so that it gives up, but a Reset right after it
            // can hide it from that waiter (as under Mono), so the request count tells it too; the
            // Reset arms the event for the new waiter, giving debounce behaviour: commit happens
            // only after the delay passes with no new request.
            this._actionEvent.Reset();
            int request = ++this._requestCount;
            Task task = new Task(() =>
            {
                // True means a newer request or a flush signalled during the wait, so this task
                // does not commit.
                if (this._actionEvent.WaitOne(this._waitDuration))
                {
                    //Change was reset by another operation
                    this._actionEvent.Reset();
                    return;
                }
                // Checked under the lock that the requests take, so that a request made after the
                // wait ended is not applied before its own wait.
                lock (this._syncRoot)
                {
                    if (request != this._requestCount)
                    {
                        return;
                    }
                    //No changes occurred since last time, so we commit the pending operations
                    this.ProcessWaitingModifications();
                }
                this.RaiseReferencedCollectionUpdated();
            }, TaskCreationOptions.LongRunning);
            // LongRunning gives the blocking wait its own thread instead of taking a pool worker.
            task.Start(TaskScheduler.Current);
        }

        /// <summary>
        /// Apply the modification on the referenced collection.
        /// </summary>
        public void Flush()
        {
            this.Flush(true);
        }

        private void Flush(bool inform)
        {
            lock (this._syncRoot)
            {
                // Signalling cancels any waiting task, because the changes are applied right away
                // here.
                this._actionEvent.Set();
                this.ProcessWaitingModifications();
                if (inform)
                {
                    this.RaiseReferencedCollectionUpdated();
                }
            }
        }

        private void ProcessWaitingModifications()
        {
            lock (this._syncRoot)
            {
                ICollection<TI> referenceCollection = this.ReferenceCollection;
                if (referenceCollection == null)
                {
                    // With the collection gone, the pending changes have no target and are
                    // dropped.
                    _pipedModifications.Clear();
                    return;
                }
                if (this._pipedModifications != null && this._pipedModifications.Count > 0)
                {
                    foreach (KeyValuePair<TI, int> item in _pipedModifications)
                    {
                        int opToApply = item.Value;
                        // The net count is applied one step at a time; -2 means two Remove calls.
                        while (opToApply != 0)
                        {
                            if (opToApply > 0)
                            {
                                referenceCollection.Add(item.Key);
                            }
                            else
                            {
                                referenceCollection.Remove(item.Key);
                            }
                            opToApply = opToApply > 0 ? opToApply - 1 : opToApply + 1;
                        }
                    }
                    // Cleared after the loop, not during it, so the enumeration is not disturbed.
                    this._pipedModifications.Clear();
                }
            }
        }
    }
}
