using System;
using GalroFen.Utilities;

namespace GalroFen.MessageBubble
{
	// The licence's grace-period notice, valid until the grace period ends.
	internal class GraceMessageItem : MessageItem
	{
		public GraceMessageItem(DateTime gracePeriod)
		{
			ID = "GracePeriod";
			Title = ExpiryMessageItem.MessageText(UI.Message.GracePeriod);
			Text = string.Format(ExpiryMessageItem.MessageText(UI.Message.GracePeriodMessage), gracePeriod);
			DisplayFrequency = TimeSpan.FromDays(1);
			// With no grace period set the end is DateTime.MinValue, already past, so the notice is
			// not valid.
			mDate = new Expiry<DateTime>(DateTime.MinValue, gracePeriod);
			GetLastDisplay();
		}

		internal override bool IsValidDisplayType
		{
			get { return true; }
		}

		protected internal override void DeleteFile()
		{
			// nothing stored in a file for this notice
		}

		public override bool DeleteNeeded
		{
			get { return false; }
		}
	}
}
