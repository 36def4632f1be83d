using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Lifecycle
{
    /// <summary>
    /// Lifecycle subscriber that allows to subscribe using delegates instead of implementing ILifecycleSubscriber.
    /// </summary>
    public class DelegatesLifecycleSubscriber : ILifecycleSubscriber
    {
        /// <summary>
        /// Each delegate may be null, in which case the matching event is simply ignored.
        /// </summary>
        private Action _informStarted;
        private Action _informStopping;
        private Action _informStopped;

        /// <summary>
        /// Creates a new instance of <see cref="DelegatesLifecycleSubscriber"/>.
        /// </summary>
        /// <param name="informStarted">Optional, delegate called on InformStarted event.</param>
        /// <param name="informStopping">Optional, delegate called on InformStopping event.</param>
        /// <param name="informStopped">Optional, delegate called on InformStopped event.</param>
        public DelegatesLifecycleSubscriber(Action informStarted, Action informStopping, Action informStopped)
        {
            _informStarted = informStarted;
            _informStopping = informStopping;
            _informStopped = informStopped;
        }
        
        public void InformStarted()
        {
            if (_informStarted != null)
                _informStarted();
        }

        public void InformStopping()
        {
            if (_informStopping != null)
                _informStopping();
        }

        public void InformStopped()
        {
            if (_informStopped != null)
                _informStopped();
        }
    }
}
