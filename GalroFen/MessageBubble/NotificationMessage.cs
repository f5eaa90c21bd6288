/*
 * Wraps a MessageItem for display, forwarding its title, text and web address and carrying a flag
 * given at construction.
 */
using System;
using GalroFen.Utilities;

namespace GalroFen.MessageBubble
{
	public class NotificationMessage
	{
		private MessageItem mMessage;

		public NotificationMessage(MessageItem message, bool otherMessages)
		{
			mMessage = message;

			OtherMessages = otherMessages;
		}

		public bool OtherMessages { get; private set; }

		public string Title { get { return mMessage.Title; } }

		public string Text { get { return mMessage.Text; } }

		public string WebAddress { get { return mMessage.WebAddress; } }

		public void MessageShown()
		{
			// The item receives the local time at which this call is made.
			mMessage.MessageShown(DateTime.Now);
		}

	}
}
