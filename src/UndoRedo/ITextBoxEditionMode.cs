namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    using System;

    /// <summary>
    /// Providethe events elements for TextBox Edition mode.
    /// </summary>
    public interface ITextBoxEditionMode
    {
        /// <summary>
        /// Notify Changes of TextBox edition events
        /// </summary>
        event EventHandler<TextBoxEditionModeEventArgs> TextBoxEditionChanging;
    }
}
