namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log
{
    /// <summary>
    /// The event ids that Tracer writes, one for each kind of trace.
    /// </summary>
    public enum LogEventId
    {
        /// <summary>
        /// An exception alone.
        /// </summary>
        Exception,

        /// <summary>
        /// An exception with a message.
        /// </summary>
        ExceptionAsMessage,

        /// <summary>
        /// An exception with a message formatted from arguments.
        /// </summary>
        ExceptionAsMessageWithArgs,

        /// <summary>
        /// A message formatted from arguments, or dumped data.
        /// </summary>
        MessageWithParams,

        /// <summary>
        /// A plain message.
        /// </summary>
        Message
    }
}
