/*
 * Adds helpers to a TraceSource that trace exceptions, messages, formatted messages and data
 * dumps, each tagged with its own LogEventId. Each helper first checks TraceEnabled and skips
 * building any text when tracing is off. The Conditional("TRACE") attribute removes calls to these
 * helpers entirely from callers compiled without the TRACE symbol. EnableTracer and DisableTracer
 * switch the level between Verbose and Off at run time.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log
{
    
    /// <summary>
    /// TraceSource that writes everything at Verbose and only when its switch lets Verbose through,
    /// that is at Verbose or All.
    /// </summary>
    public class Tracer : TraceSource
    {
        [System.Runtime.TargetedPatchingOptOut("Performance critical to inline this type of method across NGen image boundaries")]
        public Tracer(string name)
            :base(name)
        {
        }

        public virtual bool TraceEnabled
        {
            // A null switch counts as disabled.
            get { return this.Switch != null && this.Switch.ShouldTrace(TraceEventType.Verbose); }
        }
            
        [Conditional("TRACE")]
        public void Trace(Exception ex)
        {
            if (TraceEnabled && ex != null)
                this.TraceEvent(TraceEventType.Verbose, (int)LogEventId.Exception, ex.ToString());
        }

        [Conditional("TRACE")]
        public void Trace(Exception ex, string message)
        {
            // Produces the message, then "-exception-", then the exception's full text; a null
            // message leaves only the "-exception-" part and what follows.
            if (TraceEnabled && ex != null)
                this.TraceEvent(TraceEventType.Verbose, (int)LogEventId.ExceptionAsMessage, String.Format(CultureInfo.InvariantCulture, "{0}-exception-{1}", message, ex));
        }

        [Conditional("TRACE")]
        public void Trace(Exception ex, string message, bool dumpArguments, params object[] args)
        {
            // Here the message, not the exception, must be present; a null ex still traces, ending
            // in "-exception-" with nothing after it.
            if (TraceEnabled && !String.IsNullOrWhiteSpace(message))
            {
                var log = string.Empty;
                // The dumping path goes through LogMessageBuilder, which turns format errors into
                // a marker; the plain string.Format path throws FormatException when placeholders
                // outnumber the arguments.
                if (dumpArguments)
                    log = LogMessageBuilder.Build(message, args);
                else
                {
                    log = string.Format(CultureInfo.InvariantCulture, message, args);
                }

                this.TraceEvent(TraceEventType.Verbose, (int)LogEventId.ExceptionAsMessageWithArgs, String.Format(CultureInfo.InvariantCulture, "{0}-exception-{1}", log, ex));
            }
        }

        [Conditional("TRACE")]
        public void Trace(string message, bool dumpArguments, params object[] args)
        {
            if (TraceEnabled && !String.IsNullOrWhiteSpace(message))
            {
                var result = string.Empty;
                if (dumpArguments)
                    result = LogMessageBuilder.Build(message, args); 
                else
                {
                    // Plain path: arguments keep their own types, so format specifiers such as
                    // {0:N2} apply.
                    result = string.Format(CultureInfo.InvariantCulture, message, args);
                }

                this.TraceEvent(TraceEventType.Verbose, (int)LogEventId.MessageWithParams, result);
            }
        }

        [Conditional("TRACE")]
        public void Trace(string message)
        {
            if (TraceEnabled && !String.IsNullOrWhiteSpace(message))
            {
               
                this.TraceEvent(TraceEventType.Verbose, (int)LogEventId.Message, message);
            }
        }

        [Conditional("TRACE")]
        public void TraceData(string message , bool dumpData , params object[] datas)
        {
            if (TraceEnabled && !String.IsNullOrWhiteSpace(message))
            {
                var result = string.Empty;
                if (dumpData)
                    result = LogMessageBuilder.DumpData(datas); 
                else
                {
                    // Without dumping, items are joined by newlines using their own string forms.
                    result = string.Join(System.Environment.NewLine , datas);
                }

                this.TraceEvent(TraceEventType.Verbose, (int)LogEventId.MessageWithParams, result);
            }
        }

        public virtual void EnableTracer()
        {
            // Every helper traces at Verbose, so this level is what lets TraceEnabled become true.
            this.Switch.Level = SourceLevels.Verbose;
        }

        public virtual void DisableTracer()
        {
            this.Switch.Level = SourceLevels.Off; 
        }
    }
}
