using System;
using GalroFen.Utilities;

namespace GalroFen.MessageBubble
{
	// The licence expiry notice: expires soon, tomorrow, today, or expired.
	internal class ExpiryMessageItem : MessageItem
	{
		// The notice starts this many days before the licence expires.
		private const int WarningDays = 30;

		int mDaysLeft;

		public ExpiryMessageItem(int daysLeft)
		{
			mDaysLeft = daysLeft;
			ID = "LicenseExpiry";
			UI.Message title = UI.Message.ExpiresSoon;
			if (daysLeft < 0)
				title = UI.Message.Expired;
			else if (daysLeft == 0)
				title = UI.Message.ExpiresToday;
			else if (daysLeft == 1)
				title = UI.Message.ExpiresTomorrow;
			Title = string.Format(MessageText(title), daysLeft);
			Text = MessageText(UI.Message.ExpiresMessage);
			DisplayFrequency = TimeSpan.FromDays(1);
			GetLastDisplay();
		}

		public override bool IsValid()
		{
			return mDaysLeft <= WarningDays && base.IsValid();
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

		/// <summary>
		/// The text of a licence notice; {0} is the days left or the grace period's end.
		/// </summary>
		internal static string MessageText(UI.Message message)
		{
			switch (message)
			{
				case UI.Message.ExpiresSoon: return "Your licence expires in {0} days";
				case UI.Message.ExpiresTomorrow: return "Your licence expires tomorrow";
				case UI.Message.ExpiresToday: return "Your licence expires today";
				case UI.Message.Expired: return "Your licence has expired";
				case UI.Message.GracePeriod: return "Your licence is in its grace period";
				case UI.Message.GracePeriodMessage: return "Your licence has expired and keeps working until {0:d}. Contact your reseller to renew it.";
				case UI.Message.ExpiresMessage:
				default: return "Contact your reseller to renew your licence.";
			}
		}
	}
}
