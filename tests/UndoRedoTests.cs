/*
 * Tests recording, undoing and redoing through the TransactionManager and UndoManager that each
 * new Host creates and registers. Changes are added to transactions as undo/redo delegate pairs,
 * optionally with a context dictionary. The groups this produces are played back by
 * UndoManager.Undo and Redo. The tests also cover nesting and abort, the disabled manager,
 * recording during an undo, and context copies.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Tests
{
    public class UndoRedoTests
    {
        /// <summary>
        /// Changed only by the rename test's delegates, so it shows which of them ran last.
        /// </summary>
        private string _name = "first";

        [Fact]
        public void ChangeRecordedThroughTransactionIsUndoneThenRedone()
        {
            var host = new Host();
            using (var transaction = host.TransactionManager.CreateTransaction("Rename"))
            {
                var context = new Dictionary<string, object> { { "old", _name }, { "new", "second" } };
                // Both delegates read their value from the context instead of capturing local
                // variables.
                transaction.AddChange(c => _name = c.GetFromContext<string>("old"), c => _name = c.GetFromContext<string>("new"), context);
                // The field is changed after recording. Leaving the using block without Commit
                // still records the group, as the Undo below shows.
                _name = "second";
            }

            host.UndoManager.Undo();
            Assert.Equal("first", _name);
            host.UndoManager.Redo();
            Assert.Equal("second", _name);
        }

        [Fact]
        public void NestedCommitMergesIntoParentAndAbortDropsOnlyItsOwnChanges()
        {
            var host = new Host();
            var manager = host.TransactionManager;
            var log = new List<string>();
            // The start and end changes wrap the group: undo runs the end change first and the
            // start change last, and redo runs them in the opposite order.
            manager.AddStartChange(c => log.Add("undo start"), c => log.Add("redo start"));
            manager.AddEndChange(c => log.Add("undo end"), c => log.Add("redo end"));

            var main = manager.CreateTransaction("main");
            main.AddChange(c => log.Add("undo a"), c => log.Add("redo a"));
            // Committing the nested transaction merges change b into main, so b is undone and
            // redone together with a.
            using (var nested = manager.CreateTransaction("nested"))
            {
                nested.AddChange(c => log.Add("undo b"), c => log.Add("redo b"));
                nested.Commit();
            }
            var aborted = manager.CreateTransaction("aborted");
            aborted.AddChange(c => log.Add("undo c"), c => log.Add("redo c"));
            // Abort drops change c alone and leaves main's changes in place.
            aborted.Abort();
            main.Commit();

            host.UndoManager.Undo();
            // Undo runs in reverse: end, b, a, start.
            Assert.Equal(new[] { "undo end", "undo b", "undo a", "undo start" }, log);
            log.Clear();
            host.UndoManager.Redo();
            Assert.Equal(new[] { "redo start", "redo a", "redo b", "redo end" }, log);
        }

        [Fact]
        public void DisabledManagerRecordsNothing()
        {
            var host = new Host();
            host.TransactionManager.IsEnable = false;
            var transaction = host.TransactionManager.CreateTransaction("off");
            // A disabled manager returns null from AddChange instead of recording.
            Assert.Null(transaction.AddChange(c => { }, c => { }));

            var change = new ReversibleChange(c => { }, c => { });
            change.AddToContext(new Dictionary<string, object> { { "key", "value" } });
            // With the manager disabled, the context is not stored either, so the lookup gives
            // null.
            Assert.Null(change.GetFromContext("key"));
        }

        [Fact]
        public void NothingIsRecordedWhileUndoing()
        {
            var host = new Host();
            var manager = host.TransactionManager;
            UndoRedoTransaction pending = null;
            ReversibleChange recordedDuringUndo = null;
            int redone = 0;
            using (var first = manager.CreateTransaction("first"))
            {
                first.AddChange(c =>
                {
                    // Runs during Undo. Recording a change and committing another transaction here
                    // must both have no effect.
                    recordedDuringUndo = manager.CreateTransaction("inner").AddChange(x => { }, x => { });
                    pending.Commit();
                }, c => redone++);
            }
            // Created after first has been committed, so it is still open when the undo runs.
            pending = manager.CreateTransaction("pending");
            pending.AddChange(c => { }, c => { });

            host.UndoManager.Undo();
            // Checks that nothing was recorded while the undo ran.
            Assert.Null(recordedDuringUndo);
            // A group committed during the undo would have emptied the redo stack.
            host.UndoManager.Redo();
            // Redo still finds the undone group, which shows the commit made during the undo did
            // not empty the redo stack.
            Assert.Equal(1, redone);
        }

        [Fact]
        public void GetFromContextReturnsACopy()
        {
            // Registers a fresh, enabled host so the change can find the managers through the
            // locator.
            new Host();
            var change = new ReversibleChange(c => { }, c => { });
            change.AddToContext(new Dictionary<string, object> { { "list", new List<int> { 1 } } });

            // Changes only the returned copy. The list stored in the context keeps the single
            // element 1.
            change.GetFromContext<List<int>>("list").Add(2);

            Assert.Equal(new[] { 1 }, change.GetFromContext<List<int>>("list"));
        }
    }
}
