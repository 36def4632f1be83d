namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Lifecycle
{
    /// <summary>
    /// Told by LifecycleObserver when the application has started, is stopping or has stopped.
    /// </summary>
    public interface ILifecycleSubscriber
    {
        /// <summary>
        /// The application has started.
        /// </summary>
        void InformStarted();

        /// <summary>
        /// The application is stopping.
        /// </summary>
        void InformStopping();

        /// <summary>
        /// The application has stopped.
        /// </summary>
        void InformStopped();
    }
}
