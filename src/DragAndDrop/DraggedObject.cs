namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.DragAndDrop
{
    /// <summary>
    /// Stores the object currently dragged. Used in list-grids to send the dragged
    /// item from the source grid / list in a generic way
    /// </summary>
    /// <typeparam name="T">
    /// Type of the dragged object
    /// </typeparam>
    public class DraggedObject<T>
    {
        /// <summary>
        /// Gets or sets the value of the dragged object
        /// </summary>
        public T Value { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DraggedObject&lt;T&gt;">DraggedObject&lt;T&gt;</see> class.
        /// </summary>
        /// <param name="value">
        /// Initializes the <see cref="DraggedObject&lt;T&gt;.Value">Value</see> property
        /// with the value of the passed in parameter.
        /// </param>
        public DraggedObject(T value)
        {
            // The value is stored as given; null is accepted.
            this.Value = value;
        }
    }
}
