/*
 * Keeps a process-wide stack of nested ApplicationContext entries, with all static state guarded
 * by one lock. Enlist pushes a helper whose context becomes a child of the current one, and
 * Dispose pops back, so nested using-blocks nest the contexts. Add attaches a complement to the
 * current context, and BuildCompleteContext renders the whole tree from the root.
 */
using System;
#pragma warning disable 1591

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    public class ContextHelper : IDisposable
    {

        static object _syncRoot = new object();

        private static ContextHelper _current;
        private static ContextHelper _root;

        private ContextHelper _previous;

        private ApplicationContext _context;

        /// <summary>
        /// The parent is read from the static current helper rather than from the previous
        /// argument; Enlist passes both equal, or both null for a root.
        /// </summary>
        private ContextHelper(ContextHelper previous, string context)
        {
            if (_current != null)
                _context = new ApplicationContext(_current._context, context);
            else
                _context = new ApplicationContext(null, context);

            _previous = previous;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
        Justification="Caller must clear the IDisposable object")]
        public static ContextHelper Enlist(string information)
        {
            lock (_syncRoot)
            {
                ContextHelper context;
                // With no current helper, a new root is started and replaces the stored root.
                if (_current == null)
                {
                    _current = new ContextHelper(null, information);
                    _root = _current;
                }
                else
                {
                    context = new ContextHelper(_current, information);
                    _current._context.AddChild(context._context);
                    _current = context;
                }
                return _current;
            }
        }

        public static ContextHelper Current
        {
            get
            {
                lock (_syncRoot)
                {
                    return _current;
                }
            }
        }

        public static void Add(string information)
        {
            lock (_syncRoot)
            {
                // Add before any Enlist creates an Unknown root, so the complement has a context.
                if (_current == null)
                    Enlist("Unknown");

                ApplicationContext context = _current._context;

                context.AddComplement(new ApplicationContext(context, information));
            }
        }

        public static string BuildCompleteContext()
        {
            lock (_syncRoot)
            {
                return _root != null ? _root._context.ToString() : string.Empty;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            lock (_syncRoot)
            {
                // Closes the current helper's context whichever instance is disposed, then steps
                // back to this instance's previous helper; disposing in reverse Enlist order
                // unwinds one level each.
                if (_current != null)
                {
                    _current._context.Close();
                    _current = _previous;
                }
                else
                    _current = _root;
            }
        }
    }
}
#pragma warning restore 1591
