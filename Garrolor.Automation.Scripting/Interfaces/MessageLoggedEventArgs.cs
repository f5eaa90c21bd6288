/*
 * Event data carrying the type and the text of a logged message, where the text must not be null.
 */
using System;

namespace Garrolor.Automation.Scripting.Interfaces
{
    public class MessageLoggedEventArgs : EventArgs
    {
        public MessageLoggedEventArgs(MessageType messageType, string messageText)
        {
            MessageType = messageType;
            // A null text throws here, so handlers can rely on MessageText being set.
            MessageText = messageText ?? throw new ArgumentNullException(nameof(messageText));
        }

        public MessageType MessageType { get; }

        public string MessageText { get; }
    }
}
