/*
 * xUnit facts check the core helpers through their public behaviour only: dirty tracking, the
 * context tree text, dispatcher start-up, the delayed collection changer, loose and strict enum
 * comparison, GSM text encoding, the whitespace-insensitive comparer and settings reads.
 * ContextHelper and CommonDispatcher are used through static members, so those tests depend on the
 * state left by earlier calls in the same process. The dispatcher test expects Init not to have
 * been called when it starts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// Makes the two protected notification methods of DirtyViewModelBase callable from the
        /// tests.
        /// </summary>
        private class Model : DirtyViewModelBase
        {
            public void Change(string propertyName)
            {
                OnPropertyChanged(propertyName);
            }

            public void CleanChange(string propertyName)
            {
                OnCleanPropertyChanged(propertyName);
            }
        }

        [Fact]
        public void PropertyChangeRaisesPropertyChangedAndSetsDirty()
        {
            var model = new Model();
            var raised = new List<string>();
            model.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            model.Change("Name");

            Assert.True(model.Dirty);
            // Dirty is expected to be announced before the changed property itself.
            Assert.Equal(new[] { "Dirty", "Name" }, raised);
        }

        [Fact]
        public void SetCleanClearsDirtyAndCleanChangeLeavesIt()
        {
            var model = new Model();
            model.Change("Name");
            model.SetClean();
            Assert.False(model.Dirty);

            // Once the model is clean, a clean change must leave Dirty false.
            model.CleanChange("Caption");
            Assert.False(model.Dirty);
        }

        [Fact]
        public void CompleteContextShowsNestedContextsAndComplements()
        {
            string nl = Environment.NewLine;
            using (ContextHelper.Enlist("Load"))
            {
                using (ContextHelper.Enlist("Parse"))
                {
                    ContextHelper.Add("line 3");
                    // The expected text gives one line per context, with each child indented two
                    // spaces per depth and each complement added after " | ".
                    Assert.Equal("Load" + nl + "  Parse | line 3" + nl, ContextHelper.BuildCompleteContext());
                }
                // Parse has been disposed, so its line is gone and the new complement goes on
                // Load.
                ContextHelper.Add("done");
                Assert.Equal("Load | done" + nl, ContextHelper.BuildCompleteContext());
            }
        }

        [Fact]
        public void DispatcherCallsGoThroughInitActionOnlyOnceInitialised()
        {
            int calls = 0;
            Action method = () => calls++;
            CommonDispatcher.Invoke(method, null);
            CommonDispatcher.BeginInvoke(end => end(), method);
            // Before Init, neither call may run the method.
            Assert.Equal(0, calls);

            // The init action runs the delegate at once on the calling thread through
            // DynamicInvoke.
            CommonDispatcher.Init((m, args) => m.DynamicInvoke(args));
            CommonDispatcher.Invoke(method, null);
            Assert.Equal(1, calls);
            var ended = new ManualResetEvent(false);
            CommonDispatcher.BeginInvoke(end => { end(); ended.Set(); }, method);
            // The callback handed to BeginInvoke must be called within five seconds; the event
            // shows that it was.
            Assert.True(ended.WaitOne(5000));
            Assert.Equal(2, calls);
        }

        [Fact]
        public void ChangerAppliesDirectChangesAtOnceAndDelayedOnesOnceAfterTheWait()
        {
            var list = new List<string> { "x" };
            var changer = new DelayedCollectionChanger<string>(list, TimeSpan.FromMilliseconds(3000));
            var senders = new List<object>();
            var updated = new ManualResetEvent(false);
            var sinceLastRequest = new Stopwatch();
            long updatedAfter = -1;
            changer.ReferencedCollectionUpdated += (s, e) => { senders.Add(s); updatedAfter = sinceLastRequest.ElapsedMilliseconds; updated.Set(); };

            changer.Add("a");
            changer.Remove("x");
            Assert.Equal(new[] { "a" }, list);
            // Each direct change raises the event once, with the list as sender.
            Assert.Equal(new object[] { list, list }, senders);

            senders.Clear();
            updated.Reset();
            changer.AddDelayed("b");
            Thread.Sleep(500);
            // The stopwatch starts at the second delayed request, so the 3000 ms wait has to
            // restart at each request.
            sinceLastRequest.Start();
            changer.RemoveDelayed("a");
            Assert.True(updated.WaitOne(15000));
            // This allows 100 ms of slack on the 3000 ms wait.
            Assert.True(updatedAfter >= 2900, string.Format("applied {0} ms after the last request", updatedAfter));
            Assert.Equal(new[] { "b" }, list);
            // Both delayed changes are applied under a single event.
            Assert.Single(senders);
        }

        [Fact]
        public void ChangerNetsCountsSkipsDuplicatesAndCallsAHandlerOnce()
        {
            var list = new List<string> { "x" };
            // A one-minute wait makes sure nothing is applied on its own while the test runs.
            var changer = new DelayedCollectionChanger<string>(list, TimeSpan.FromMinutes(1));
            int raised = 0;
            EventHandler<EventArgs> handler = (s, e) => raised++;
            changer.ReferencedCollectionUpdated += handler;
            // The handler is added twice, yet the later assertion expects it to run only once.
            changer.ReferencedCollectionUpdated += handler;

            // Adding an item that is already present changes nothing and raises no event.
            changer.Add("x");
            Assert.Equal(new[] { "x" }, list);
            Assert.Equal(0, raised);

            changer.AddDelayed("a");
            changer.AddDelayed("a");
            changer.RemoveDelayed("a");
            changer.RemoveDelayed("x");
            // Two adds of "a" and one removal of "a" net to one pending add.
            Assert.Equal(new[] { "a" }, changer.PendingAdd());
            Assert.Equal(new[] { "x" }, changer.PendingRemove());
            changer.Flush();
            Assert.Equal(new[] { "a" }, list);
            Assert.Equal(1, raised);

            changer.AddDelayed("b");
            // The pending request is dropped and the list is left as it is.
            changer.ClearPending();
            Assert.Empty(changer.PendingAdd());
            Assert.Equal(new[] { "a" }, list);
        }

        [Fact]
        public void RemoveDelayedIsIgnoredOnceTheCollectionIsCollected()
        {
            DelayedCollectionChanger<string> changer = null;
            // Made on a thread that ends, so no stack still holds the list.
            var thread = new Thread(() => changer = new DelayedCollectionChanger<string>(new List<string> { "x" }, TimeSpan.FromMinutes(1)));
            thread.Start();
            thread.Join();
            // Nothing else holds the list, so collection empties the changer's reference to it.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.Null(changer.ReferenceCollection);

            // A removal requested after the collection is gone records nothing.
            changer.RemoveDelayed("x");
            Assert.Empty(changer.PendingRemove());
        }

        [Fact]
        public void DynamiqueEnumEqualsIsLooseAndIsSameIsStrict()
        {
            var run = new DynamiqueEnumType { Value = 1, Name = "Run" };
            var running = new DynamiqueEnumType { Value = 2, Name = "Running" };
            var empty = new DynamiqueEnumType { Value = 1, Name = "" };

            // Equals holds here even though Value and Name both differ.
            Assert.True(run.Equals(running));
            Assert.True(running.Equals(run));
            Assert.False(run.IsSame(running));
            Assert.True(run.IsSame(new DynamiqueEnumType { Value = 1, Name = "Run" }));
            // IsSame needs both the Value and the Name to match.
            Assert.False(run.IsSame(new DynamiqueEnumType { Value = 2, Name = "Run" }));
            // With an empty Name, a value equals nothing, not even itself, under either
            // comparison.
            Assert.False(empty.Equals(empty));
            Assert.False(empty.IsSame(empty));
        }

        [Fact]
        public void GsmTextRoundTripsAndUnmappedCharactersAreDropped()
        {
            var encoding = new GsmEncoding();
            const string text = "Ça coûte 5£ è Ω Σ Δ";

            // Only the "û" is lost, since it has no mapping; all the other characters come back.
            Assert.Equal("Ça cote 5£ è Ω Σ Δ", encoding.GetString(encoding.GetBytes(text)));
            // Four characters give three bytes, so one character is dropped.
            Assert.Equal(new byte[] { 9, 97, 16 }, encoding.GetBytes("Ça€Δ"));
        }

        [Fact]
        public void GsmRefusesASmallBufferAndSkipsHighBytes()
        {
            var encoding = new GsmEncoding();
            var bytes = new byte[] { 7, 7 };

            Assert.Throws<ArgumentException>(() => encoding.GetBytes("abc".ToCharArray(), 0, 3, bytes, 0));
            // The three-character request is refused and the two-byte buffer is left untouched.
            Assert.Equal(new byte[] { 7, 7 }, bytes);
            // The byte 200 is skipped when decoding.
            Assert.Equal("ab", encoding.GetString(new byte[] { 97, 200, 98 }));
        }

        [Fact]
        public void WhiteSpaceComparerIgnoresSpacingAndCaseOnly()
        {
            var comparer = IgnoreWhiteSpaceComparer.Instance;

            Assert.True(comparer.Equals(" Foo  Bar ", "foobar"));
            Assert.False(comparer.Equals("foo bar", "foo baz"));
            // An extra word still makes the strings differ.
            Assert.False(comparer.Equals("foo", "foo bar"));
            // Null counts as equal to a string of whitespace only.
            Assert.True(comparer.Equals(null, "  "));
            Assert.False(comparer.Equals(null, "a"));
            // Strings that compare equal must also hash equal.
            Assert.Equal(comparer.GetHashCode(" Foo  Bar"), comparer.GetHashCode("foobar"));
        }

        [Fact]
        public void SettingsAreReadFromAppConfig()
        {
            var settings = new SettingsService();

            // Each key is read from the test's application configuration and converted to the
            // requested type.
            Assert.Equal("hello", settings.GetValue<string>("Text"));
            Assert.Equal(42, settings.GetValue<int>("Count"));
            Assert.Equal(2.5, settings.GetValue<double>("Ratio"));
            Assert.True(settings.GetValue<bool>("Enabled"));
            Assert.Equal(new DateTime(2026, 12, 13), settings.GetValue<DateTime>("Date"));
        }

        [Fact]
        public void SettingsGiveTheDefaultForAMissingKeyAndRefuseANullKey()
        {
            var settings = new SettingsService();

            Assert.Equal(7, settings.GetValue("Missing", 7));
            Assert.Throws<ArgumentNullException>(() => settings.GetValue<string>(null));
            // Both overloads reject a null key, even when a default is given.
            Assert.Throws<ArgumentNullException>(() => settings.GetValue(null, 7));
        }
    }
}
