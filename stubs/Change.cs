// Stand-in for the outside IdqsFoundations library's reversible change, which no registry serves.
namespace JaldeMex.CustomerSoftware.IdqsFoundations.Change
{
    /// <summary>
    /// A change that can be applied and reverted.
    /// </summary>
    public interface IReversibleChange
    {
        /// <summary>
        /// Applies (redoes) the change.
        /// </summary>
        void Apply();

        /// <summary>
        /// Reverts (undoes) the change.
        /// </summary>
        void Revert();
    }
}
