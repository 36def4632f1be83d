/*
 * Checks the static LifecycleObserver: subscribers are told of the started, stopping and stopped
 * steps, and the state flags move with each step. Further tests cover duplicate registration, a
 * subscriber that throws, removal, and self-removal during notification. Every test calls Clean
 * first because the observer's state is static and shared across tests. Each subscriber built here
 * appends its calls to _calls, which gives the order in which notifications arrived.
 */
using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Lifecycle;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Tests
{
    public class LifecycleTests
    {
        private readonly List<string> _calls = new List<string>();

        private DelegatesLifecycleSubscriber Subscriber(string name)
        {
            // The three delegates append "<name> started", "<name> stopping" and "<name> stopped"
            // in that order.
            return new DelegatesLifecycleSubscriber(() => _calls.Add(name + " started"), () => _calls.Add(name + " stopping"), () => _calls.Add(name + " stopped"));
        }

        [Fact]
        public void SubscribersAreToldOfEachStepAndFlagsFollow()
        {
            LifecycleObserver.Clean();
            var subscriber = Subscriber("a");
            LifecycleObserver.AddSubscriver(subscriber);

            LifecycleObserver.InformStarted();
            Assert.True(LifecycleObserver.IsStarted);
            LifecycleObserver.InformStopping();
            Assert.True(LifecycleObserver.IsStoppping);
            Assert.False(LifecycleObserver.IsStarted);
            LifecycleObserver.InformStopped();
            Assert.True(LifecycleObserver.IsStoppped);
            Assert.False(LifecycleObserver.IsStoppping);

            Assert.Equal(new[] { "a started", "a stopping", "a stopped" }, _calls);
            // Keeps the subscriber reachable until the end of the test, so it cannot be collected
            // before the observer informs it.
            GC.KeepAlive(subscriber);
        }

        [Fact]
        public void DuplicateIsToldOnceThrowingOneDoesNotStopOthersRemovedOneIsNotTold()
        {
            LifecycleObserver.Clean();
            // Throws on start and passes null for the other two steps.
            var failing = new DelegatesLifecycleSubscriber(() => { throw new InvalidOperationException(); }, null, null);
            var twice = Subscriber("twice");
            var removed = Subscriber("removed");
            LifecycleObserver.AddSubscriver(failing);
            LifecycleObserver.AddSubscriver(twice);
            LifecycleObserver.AddSubscriver(twice);
            LifecycleObserver.AddSubscriver(removed);
            LifecycleObserver.RemoveSubscriver(removed);

            LifecycleObserver.InformStarted();

            // The failing subscriber throws, yet "twice" is still told, and only once despite
            // being added twice. The removed subscriber is never told.
            Assert.Equal(new[] { "twice started" }, _calls);
            GC.KeepAlive(new[] { failing, twice });
        }

        [Fact]
        public void SubscriberRemovingItselfWhileToldLetsTheOthersBeTold()
        {
            LifecycleObserver.Clean();
            DelegatesLifecycleSubscriber leaving = null;
            // The variable is assigned after its declaration so the lambda can capture it. The
            // subscriber then removes itself from inside its own stopping callback.
            leaving = new DelegatesLifecycleSubscriber(null, () => LifecycleObserver.RemoveSubscriver(leaving), null);
            var staying = Subscriber("staying");
            LifecycleObserver.AddSubscriver(leaving);
            LifecycleObserver.AddSubscriver(staying);

            LifecycleObserver.InformStopping();

            // Removing a subscriber mid-notification does not stop the others from being told.
            Assert.Equal(new[] { "staying stopping" }, _calls);
            GC.KeepAlive(new[] { leaving, staying });
        }
    }
}
