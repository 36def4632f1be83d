/*
 * Tests LoggerManager, LogMessageBuilder and Tracer. The nested Manager sets itself as
 * LoggerManager.Instance when constructed and returns a RecordingLogger for each category. Those
 * loggers append their debug lines to the manager's shared Lines list. Tests that need a manager
 * create a fresh one, and the first test removes it.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Tests
{
    public class LogTests
    {
        /// <summary>
        /// The host's part: one recording logger a category; "Quiet" has debug off.
        /// </summary>
        private class Manager : LoggerManager
        {
            public readonly List<string> Lines = new List<string>();

            public Manager()
            {
                // Assigning the static Instance makes the most recently constructed Manager the
                // active one, and Remove clears it again.
                Instance = this;
            }

            public static void Remove()
            {
                Instance = null;
            }

            protected override ILogger Found(string category)
            {
                return new RecordingLogger(category, Lines);
            }
        }

        private class RecordingLogger : BaseLogger
        {
            private readonly List<string> _lines;

            public RecordingLogger(string name, List<string> lines) : base(name)
            {
                _lines = lines;
            }

            /// <summary>
            /// Debug is off only for the "Quiet" category, which lets the fan-out test below show
            /// that disabled loggers are skipped.
            /// </summary>
            public override bool IsDebugEnabled { get { return Name != "Quiet"; } }
            public override bool IsInfoEnabled { get { return true; } }
            public override bool IsWarnEnabled { get { return true; } }
            public override bool IsErrorEnabled { get { return true; } }

            public override void LogDebug(string message, params object[] args)
            {
                // Only debug messages are recorded, each as "<category>:<message>".
                _lines.Add(Name + ":" + message);
            }
        }

        [LoggerCategory("One")]
        private class OneCategory
        {
        }

        /// <summary>
        /// Two category attributes make Get return a MultiplesCategoriesLogger rather than a single
        /// logger.
        /// </summary>
        [LoggerCategory("One")]
        [LoggerCategory("Quiet")]
        private class TwoCategories
        {
        }

        [Fact]
        public void WithoutManagerGetGivesTheNullLogger()
        {
            Manager.Remove();
            // With no Instance, both the type-based and the name-based Get fall back to the shared
            // null logger.
            Assert.Same(LoggerManager.NullLoggerInstance, LoggerManager.Get<OneCategory>());
            Assert.Same(LoggerManager.NullLoggerInstance, LoggerManager.Get("One"));
        }

        [Fact]
        public void CategoriesGiveTheirLoggersAndTwoFanOutToEnabledOnes()
        {
            var manager = new Manager();
            Assert.Equal("One", LoggerManager.Get<OneCategory>().Name);

            ILogger logger = LoggerManager.Get<TwoCategories>();
            Assert.IsType<MultiplesCategoriesLogger>(logger);
            logger.LogDebug("message");
            // Only "One" records the message, because "Quiet" reports debug as disabled.
            Assert.Equal(new[] { "One:message" }, manager.Lines);
            // A second Get for the same type is expected to return the same instance.
            Assert.Same(logger, LoggerManager.Get<TwoCategories>());
        }

        [Fact]
        public void ANewManagerAfterADisposedOneGivesItsLoggers()
        {
            // After a disposed manager, a newly constructed one must still serve loggers.
            new Manager().Dispose();
            new Manager();

            Assert.Equal("Fresh", LoggerManager.Get("Fresh").Name);
        }

        [Fact]
        public void BuildDumpsArgumentsAndNeverThrows()
        {
            // An empty message becomes "-", and a placeholder with no arguments is left unchanged.
            Assert.Equal("-", LogMessageBuilder.Build(""));
            Assert.Equal("{0}", LogMessageBuilder.Build("{0}"));
            // Each argument is dumped as ¤[Object=>…]: the decimal as 1.5, the list in brackets,
            // and the anonymous object's fields with null written out.
            Assert.Equal("¤[Object=>1.5] ¤[Object=>[1, 2]] ¤[Object=>{X=2.5, Y=null}]",
                LogMessageBuilder.Build("{0} {1} {2}", 1.5m, new List<int> { 1, 2 }, new { X = 2.5, Y = (string)null }));
            // Placeholder {1} with only one argument yields an error text instead of throwing.
            Assert.StartsWith("#[Error when Dump args", LogMessageBuilder.Build("{1}", 1));
        }

        [Fact]
        public void TracerWritesOnlyWhenEnabled()
        {
            var tracer = new Tracer("Tests");
            var text = new StringWriter();
            tracer.Listeners.Add(new TextWriterTraceListener(text));

            // Before EnableTracer nothing is written. Afterwards "shown" appears at the default
            // level, and "all" appears once the switch level is set to All.
            tracer.Trace("hidden");
            tracer.EnableTracer();
            tracer.Trace("shown");
            tracer.Switch.Level = SourceLevels.All;
            tracer.Trace("all");
            tracer.Flush();

            Assert.DoesNotContain("hidden", text.ToString());
            Assert.Contains("shown", text.ToString());
            Assert.Contains("all", text.ToString());
        }
    }
}
