using System;
using GalroFen.Utilities;

namespace GalroFen.MessageBubble
{
	public abstract class MessageItem
	{
		public string ID { get; protected set; }
		public virtual string Text { get; protected set; }
		public virtual string Title { get; protected set; }
		public string WebAddress { get; protected set; }
		public virtual TimeSpan DisplayFrequency { get; protected set; }
		public bool DisplayOnce { get; protected set; }
		public DateTime LastDisplay { get; private set; }

		protected Expiry<DateTime> mDate;
		protected Expiry<Version> mVersion;
		protected Expiry<decimal> mBuild = null;
		protected ClsConfigProduct.Product mProduct = ClsConfigProduct.Product.All;
		protected MessageType mType;

		public MessageItem()
		{
			// This equals DateTime.MinValue, which the DisplayOnce check treats as never shown.
			LastDisplay = new DateTime();
		} // MessageItem.ctor

		public virtual Boolean IsNotificationNeeded()
		{
			if (!IsValid())
			{ // check general validity of message.
				return (false) ;
			}
			if (HideNotification)
			{ // hidden from future notifications
				return (false) ;
			}
			if (DisplayOnce)
			{ // must only show once
				if (LastDisplay != DateTime.MinValue)
				{ // we already have shown it, so it should not be shown again
					return (false) ;
				}
			}
			// A positive remaining time means not yet due. A zero frequency gives zero, so the
			// message is due on every check. Example: last shown at 10:00 with a 2-hour frequency,
			// checked at 11:00, leaves 1 hour, so it is not shown.
			if (TimeToNextDisplay(FilterSettings.TimeNow).Ticks > 0)
			{ // we are not due to show it
				return (false) ;
			}
			if (!IsValidDisplayType)
			{ // no point in notification if we aren't going to display it
				return (false) ;
			}
			return (true) ;
		} // IsNotificationNeeded

		private TimeSpan TimeToNextDisplay(DateTime timeNow)
		{
			if (DisplayFrequency.Ticks == 0)
			{
				return (DisplayFrequency) ;
			}
			else
			{
				// A message never shown keeps LastDisplay at DateTime.MinValue, so the result is
				// far negative and the message counts as due.
				return (LastDisplay + DisplayFrequency - timeNow) ;
			}
		} // TimeToNextDisplay

		public virtual Boolean HideNotificationAllowed
		{
			get {return (false) ;}
		}

		public virtual Boolean HideNotification
		{
			get {return (false);}
			set {}
		} // HideNotification

		public virtual Boolean IsValid()
		{ // is this message valid

			if (mDate != null)
			{ // we have a date limitation
				// Both date bounds are inclusive, so a message is still valid exactly at Start and
				// at End.
				if (FilterSettings.TimeNow < mDate.Start)
				{ // this message is not yet time
					return (false) ;
				}
			}

			// now check if it is in the version
			if (mProduct == ClsConfigProduct.Product.All)
			{ // no product checking needed
				if (mVersion != null)
				{ // single product version range check
					if (FilterSettings.CurrentVersion < mVersion.Start)
					{ // before the start version
						return (false);
					}
					if (FilterSettings.CurrentVersion > mVersion.End)
					{ // after the end version
						return (false);
					}
				}
			}
			else
			{ // multi product
				if (!ClsConfigProduct.ProductFlagsContain((int)mProduct))
				{ // not having the product
					return (false);
				}
				else
				{ // need a specific product version
					if (mVersion != null)
					{ // single product version range check
						Boolean isOk = false;
						Version pVersion = new Version(ClsConfig.ProductVersion);

						// An equal start and end means a single major.minor version. The build
						// range is checked only in this case.
						if (mVersion.Start == mVersion.End)
						{ // should only be just one version
							if (pVersion.Major == mVersion.Start.Major && pVersion.Minor == mVersion.Start.Minor)
							{ // version is okay, check build range
								if (mBuild == null)
								{
									isOk = true;
								}
								else if ((pVersion.Build >= mBuild.Start) && (pVersion.Build <= mBuild.End))
								{
									isOk = true;
								}
							}
						}
						else if (new Version(pVersion.Major, pVersion.Minor) >= new Version(mVersion.Start.Major, mVersion.Start.Minor) &&
							new Version(pVersion.Major, pVersion.Minor) <= new Version(mVersion.End.Major, mVersion.End.Minor))
						{ // within the range
							isOk = true;
						}

						if (!isOk)
						{
							return (false);
						}
					}
				}
			}
			if (IsExpired())
			{
				return (false);
			}
			if (DeleteNeeded)
			{
				return (false);
			}
			return (true);
		} // IsValid

		private Boolean IsExpired()
		{
			if (mDate != null)
			{ // we have a date limitation
				if (FilterSettings.TimeNow > mDate.End)
				{ // we've passed the end date
					return (true) ;
				}
			}
			return (false);
		} // IsExpired

		/// <summary>
		/// Only the stored time changes here. LastDisplay keeps its old value until GetLastDisplay
		/// reads it again.
		/// </summary>
		public void MessageShown(DateTime timeShown)
		{ // the message has been shown
			ClsConfig.set_MessageLastDisplayTime(ID, timeShown);
		} // MessageShown

		public void ResetMessageShown() 
		{ // used when the user turns off the hide
            ClsConfig.ResetMessageLastDisplayTime(ID);
		} // ResetMessageShown

		protected void GetLastDisplay()
		{
            LastDisplay = ClsConfig.get_MessageLastDisplayTime(ID);
		} // GetLastDisplay

		/// <summary>
		/// A negative result puts x first. Visible, displayable items come first, then the earliest
		/// next due time, then the shorter frequency.
		/// </summary>
		internal static int Compare(MessageItem x, MessageItem y)
		{
			if (x == null) {throw new ArgumentNullException ("x")	;}
			if (y == null) {throw new ArgumentNullException ("y")	;}

			// check non principle checks first

			if (!x.HideNotification && y.HideNotification)
			{
				return (-1);
			}
			else if (!y.HideNotification && x.HideNotification)
			{
				return (1);
			}

			// no point showing it if we aren't going to show it

			if ((x.IsValidDisplayType) && (!y.IsValidDisplayType))
			{ // no point in notification if we aren't going to display it
				return (-1) ;
			}
			else if ((y.IsValidDisplayType) && (!x.IsValidDisplayType))
			{ // no point in notification if we aren't going to display it
				return (1) ;
			}

			// now the primary check
			int result = DateTime.Compare(x.LastDisplay + x.DisplayFrequency, y.LastDisplay + y.DisplayFrequency);
			if (result != 0)
			{
				return result;
			}

			// then the values
			result = TimeSpan.Compare(x.DisplayFrequency, y.DisplayFrequency);

			if (result != 0)
			{
				return result;
			}

			// equal
			return 0;

		} // Compare

		internal abstract bool IsValidDisplayType { get; }

		/// <summary>
		/// The file is removed before the registry entry.
		/// </summary>
		internal void Delete()
		{ // delete the message
			DeleteFile();
			DeleteRegistry();
		} // Delete

		internal protected abstract void DeleteFile();

		private void DeleteRegistry()
		{ // remove the registry entry
            ClsConfig.DeleteMessage(ID);
		} // DeleteRegistry

		public abstract bool DeleteNeeded { get; }
	}
}
