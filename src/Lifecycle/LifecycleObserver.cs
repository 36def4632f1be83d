/*
 * Keeps a process-wide lifecycle state (started, stopping or stopped) and a list of weakly held
 * subscribers, and pushes each state change to them. AddSubscriver ignores nulls and instances
 * already registered, and RemoveSubscriver drops an instance. Each Inform method first sets the
 * three flags so exactly one is true, then calls the matching method on a snapshot of the live
 * subscribers. Any exception a subscriber throws is swallowed, so one failing subscriber does not
 * keep the rest from being told. Clean sets all flags back to false and drops every subscriber.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Lifecycle
{
    public static class LifecycleObserver
    {
        public static bool IsStarted { get; private set; }
        public static bool IsStoppping { get; private set; }
        public static bool IsStoppped { get; private set; }


        /// <summary>
        /// Guards the subscriber list in Add, Remove and the snapshot; Clean clears the list
        /// without taking it.
        /// </summary>
        private static object _syncRoot = new object();
        /// <summary>
        /// Entries are weak references, so registering does not keep a subscriber alive; dead
        /// entries are skipped when searching and notifying but stay in the list until Clean.
        /// </summary>
        private static List<WeakReference<ILifecycleSubscriber>> _subscrivers = new List<WeakReference<ILifecycleSubscriber>>();


        public static void AddSubscriver(ILifecycleSubscriber subscriber)
        {
            if (subscriber == null)
                return;

            lock (_syncRoot)
            {
                // Duplicates are found by reference identity among live entries, so adding the
                // same instance twice leaves a single entry.
                var subscribers = _subscrivers.Where(s => s.IsAlive);
                var subscribOfName = subscribers.Where(s => object.ReferenceEquals(s.Instance, subscriber));

                var any = subscribOfName.Any();
                if (any)
                    return;

                _subscrivers.Add(WeakReference<ILifecycleSubscriber>.Create(subscriber));
            }
        }

        public static void RemoveSubscriver(ILifecycleSubscriber subscriber)
        {
            if (subscriber == null)
                return;

            lock (_syncRoot)
            {
                var subscribers = _subscrivers.Where(s => s.IsAlive);
                var subscribOfName = subscribers.Where(s => object.ReferenceEquals(s.Instance, subscriber));
                // Only the first live entry for the instance is removed; AddSubscriver keeps there
                // from being a second one.
                var item = subscribOfName.FirstOrDefault();
                if (item != null)
                    _subscrivers.Remove(item);
            }
        }

        public static void Clean()
        {
            IsStarted = false;
            IsStoppping = false;
            IsStoppped = false;
            _subscrivers.Clear();
        }

        /// <summary>
        /// A copy taken under the lock, so an Add or Remove from another thread or from a
        /// subscriber while the copy is enumerated does not disturb it.
        /// </summary>
        private static ILifecycleSubscriber[] AliveSubscrivers()
        {
            lock (_syncRoot)
            {
                return _subscrivers.Where(s => s.IsAlive).Select(s => s.Instance).ToArray();
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031::DoNotCatchGeneralExceptionTypes",
         Justification = "LifecycleObserver is not responsible of observer exception")]
        public static void InformStarted()
        {
            // Flags are set before any subscriber runs, so a subscriber reading IsStarted inside
            // its callback already sees true.
            IsStarted = true;
            IsStoppping = false;
            IsStoppped = false;

            foreach (var subscriver in AliveSubscrivers())
            {
                try
                {
                    subscriver.InformStarted();
                }
                catch (Exception)
                {
                }
            }
        }


        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", 
         Justification = "AppDomain close management")]
        public static void InformStopping()
        {
            // Stopping clears both started and stopped, so the three flags never hold two true
            // values at once.
            IsStarted = false;
            IsStoppping = true;
            IsStoppped = false;

            foreach (var subscriver in AliveSubscrivers())
            {
                try
                {
                    subscriver.InformStopping();
                }
                catch (Exception)
                {
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
         Justification = "Observer is not responsible of observer error")]
        public static void InformStopped()
        {
            IsStarted = false;
            IsStoppping = false;
            IsStoppped = true;

            // A subscriber added or removed from inside its own callback does not change this
            // loop, which walks the earlier snapshot.
            foreach (var subscriver in AliveSubscrivers())
            {
                try
                {
                    subscriver.InformStopped();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
