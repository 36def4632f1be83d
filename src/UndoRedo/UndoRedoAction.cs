/*
 * Presents a plain name as an IAction for the undo manager. TransactionManager creates one from
 * the main transaction's Libelle when it closes that transaction.
 */
using JaldeMex.CustomerSoftware.IdqsFoundations.Action;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    public class UndoRedoAction : IAction
    {
        #region Fields (1) 

        private readonly string _actionName;

        #endregion Fields 

        public UndoRedoAction(string actionName)
        {
            _actionName = actionName;
        }

        #region Properties (2) 

        public IGlobalObject<string> UserVisibleName
        {
            get
            {
                // A new NeutralObject wraps the same name on every read.
                return new NeutralObject<string>(_actionName);
            }
        }

        public IGlobalObject<string> FullDescription
        {
            get
            {
                // The description is simply the visible name.
                return UserVisibleName;

            }
        }

        #endregion Properties 
    }
}
