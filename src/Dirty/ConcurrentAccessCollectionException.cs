namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Dirty
{
	using System;

	/// <summary>
	/// Exception thrown when a concurrent access error occurred when accessing
	/// a collection
	/// </summary>
	public class ConcurrentAccessCollectionException : Exception
	{
		/// <summary>
        /// Initializes a new instance of the ConcurrentAccessCollectionException class.
		/// </summary>
		public ConcurrentAccessCollectionException()
		{
		}
	}
}
