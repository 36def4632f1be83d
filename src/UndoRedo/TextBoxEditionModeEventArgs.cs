/*
 * Event data carrying a text box's edition-mode flag together with a SuspendReason. Both values
 * are fixed at construction.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    public class TextBoxEditionModeEventArgs : EventArgs
    {
        private readonly bool _editionMode;
        private readonly SuspendReason _suspendReason;
        public bool EditionMode {
            get
            {
                return _editionMode;
            }
        }
        public SuspendReason SuspendReason {
            get
            {
                return _suspendReason;
            }
        }

        /// <summary>
        /// Both values are read-only after construction, so a handler cannot alter what later
        /// handlers see.
        /// </summary>
        public TextBoxEditionModeEventArgs(bool editionMode, SuspendReason suspendReason)
        {
            _editionMode = editionMode;
            _suspendReason = suspendReason;
        }
    }
}
