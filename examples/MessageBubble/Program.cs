using System;
using GalroFen.MessageBubble;
using GalroFen.Utilities;

// Builds the message list from the settings and the *.ClsMsg files in the licence folder, keeps
// the valid notices that are due, shows the first one and records the display.
class Program {
	static void Main() {
		Console.WriteLine("Licence folder: " + FileLocation.LicenseFolder);
		MessageList list = new MessageList();
		Console.WriteLine("Messages read: " + list.Count);
		list.FilterValidMessages();
		Console.WriteLine("Valid: " + list.Count);
		list.FilterNotificationNeeded();
		Console.WriteLine("Due: " + list.Count);
		foreach (MessageItem item in list) {
			Console.WriteLine("  " + item.ID + ": " + item.Title + " (last shown " + item.LastDisplay + ")");
		}
		if (list.IsEmpty) {
			return;
		}
		NotificationMessage message = new NotificationMessage(list.GetFirstMessage(), list.Count > 1);
		Console.WriteLine("Title: " + message.Title);
		Console.WriteLine("Text: " + message.Text);
		Console.WriteLine("WebAddress: " + message.WebAddress);
		Console.WriteLine("OtherMessages: " + message.OtherMessages);
		message.MessageShown();
		list.OnMessagesDisplayed();
		Console.WriteLine("LastMessageDisplayTime: " + ClsConfig.LastMessageDisplayTime);
	}
}
