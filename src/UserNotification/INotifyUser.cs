namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    using System;

    /// <summary>
    ///   This type of notification is deprecated !
    ///   Provide means to notify information to the user.
    /// </summary>
    public interface INotifyUser
    {
        /// <summary>
        /// Displays a message to the user with the specified level by using the DebugDisplay component
        /// </summary>
        /// <param name="message">The message to display.</param>
        /// <param name="level">The level.</param>
        void Display(string message, InformationLevel level);

        /// <summary>
        /// Asks the specified question to the user.
        /// </summary>
        /// <param name="question">The question.</param>
        /// <param name="possibleResponses">The possible responses.</param>
        /// <param name="msgId">The message Id.</param>
        /// <returns>The response selected by the user.</returns>
        QuestionResponses Ask(string question, QuestionResponses possibleResponses, int msgId = 0);
    }

    /// <summary>
    /// Defines the possible notification levels.
    /// </summary>
    public enum InformationLevel
    {
        /// <summary>
        /// Unknown level (not specified)
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Level for debug messages
        /// </summary>
        Debug = 0,

        /// <summary>
        /// Informational message.
        /// </summary>
        Information = 1,

        /// <summary>
        /// Warning message.
        /// </summary>
        Warning,

        /// <summary>
        /// Error message.
        /// </summary>
        Error,

        /// <summary>
        /// Fatal error
        /// </summary>
        Fatal,

        /// <summary>
        /// Used when asking a question to the user
        /// </summary>
        Question,
    }

    /// <summary>
    /// The possible responses to a question asked to the user
    /// </summary>
    [Flags]
    public enum QuestionResponses
    {
        /// <summary>
        /// No response button.
        /// </summary>
        None = 0,

        /// <summary>
        /// Ok confirmation
        /// </summary>
        Ok = 1,

        /// <summary>
        /// Cancel click.
        /// </summary>
        Cancel = 2,

        /// <summary>
        /// KO buttton.
        /// </summary>
        KO = 4,

        /// <summary>
        /// All buttons.
        /// </summary>
        AllButtons = Ok | Cancel | KO,

        /// <summary>
        /// The default should be Ok button
        /// </summary>
        DefaultOk = 256
    }

    /// <summary>
    /// The possible values for a device message level.
    /// </summary>
    public enum DeviceMessageLevel
    {
        /// <summary>
        /// -1 is used by device firmware to specify that the message must not be displayed !
        /// </summary>
        Nothing = -1,

        /// <summary>
        /// The message from a device should be displayed as an information.
        /// </summary>
        Information = 1,

        /// <summary>
        /// The message from a device should be displayed as an warning.
        /// </summary>
        Warning,

        /// <summary>
        /// The message from a device should be displayed as an error.
        /// </summary>
        Error,

        /// <summary>
        /// Not used in device firmware interface.
        /// </summary>
        None = 0,
    }
}
