// Stand-in for the outside IdqsFoundations library's user action, which no registry serves.
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Action
{
    /// <summary>
    /// A user action, as the user sees it named.
    /// </summary>
    public interface IAction
    {
        /// <summary>
        /// The name shown to the user.
        /// </summary>
        IGlobalObject<string> UserVisibleName { get; }

        /// <summary>
        /// The full description of the action.
        /// </summary>
        IGlobalObject<string> FullDescription { get; }
    }
}
