using System;
 

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore {

    /// <summary>
    /// For the situation where we need to dispatch asynchronously from the model, typically using the Dispatcher.
    /// This provides a common static way to do that.
    /// The UI should init this, and by then Start the model accessing it. 
    /// </summary>
    public static class CommonDispatcher {

        /// <summary>
        /// Stays null until the UI calls Init. Until then, Invoke and BeginInvoke silently do
        /// nothing.
        /// </summary>
        private static Action<Delegate, object[]> _dispatchAction;

        public static void Init(Action<Delegate, object[]> dispatchAction) {
            if (dispatchAction == null) throw new ArgumentNullException("dispatchAction");
            _dispatchAction = dispatchAction;
        }

        public static void Invoke(Delegate method, object[] methodArgs) {
            if (method == null) throw new ArgumentNullException("method");
            // Calls made before Init are dropped without any error.
            if (_dispatchAction != null)
            {
                _dispatchAction.Invoke(method, methodArgs);
            }
        }

        /// <summary>
        /// Neither method nor continueWith is checked for null here.
        /// </summary>
        public static void BeginInvoke(Action<Action> continueWith, Delegate method, params object[] methodArgs)
        {
            if (_dispatchAction != null)
            {
                // Delegate BeginInvoke runs the dispatch action on a thread-pool thread.
                // continueWith decides where EndInvoke runs, and EndInvoke rethrows any exception
                // from the dispatch.
                _dispatchAction.BeginInvoke(method, methodArgs, ar =>
                                                    {
                                                        continueWith(() => _dispatchAction.EndInvoke(ar));
                                                    }, "Async call");
            }
        }
    }
}
