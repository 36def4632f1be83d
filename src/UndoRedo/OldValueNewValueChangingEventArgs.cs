using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    /// <summary>
    /// Carries the old and new values of a change that is about to happen.
    /// </summary>
    public class OldValueNewValueChangingEventArgs<T> : EventArgs
    {
        public T OldValue { get; set; }
        public T NewValue { get; set; }
        
        /// <summary>
        /// Set it to false if you don't want IL to be rebuild.
        /// </summary>
        public bool DoBuildIl { get; set; }

        public OldValueNewValueChangingEventArgs(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
            // The default is true, so IL is rebuilt unless a handler opts out.
            DoBuildIl = true;
        }
    }
}
