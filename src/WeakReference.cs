namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// A typed weak reference that does not keep its target alive.
    /// </summary>
    /// <typeparam name="T">Type of the target</typeparam>
    public class WeakReference<T> where T : class
    {
        private readonly System.WeakReference _reference;

        private WeakReference(T target)
        {
            _reference = new System.WeakReference(target);
        }

        /// <summary>
        /// Creates a weak reference to the given target.
        /// </summary>
        public static WeakReference<T> Create(T target)
        {
            return new WeakReference<T>(target);
        }

        /// <summary>
        /// The target, or null once it has been collected.
        /// </summary>
        public T Instance
        {
            get
            {
                return _reference.Target as T;
            }
        }

        /// <summary>
        /// True while the target has not been collected.
        /// </summary>
        public bool IsAlive
        {
            get
            {
                return _reference.IsAlive;
            }
        }
    }
}
