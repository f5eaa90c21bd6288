/*
 * Turns one stored notice file into a message item. The constructor reads the file through Notice,
 * copies its fields, and sets date, version or build ranges to null when they are open-ended, so
 * they do not filter. The overrides filter by message type, keep the hide setting in config per
 * ID, and mark the item for deletion when its recall notice equals its own ID.
 */
using System;
using System.IO;
using GalroFen.Utilities;
using GalroFen.Web;

namespace GalroFen.MessageBubble
{
    // Message items which have been stored in files.
    internal class StoredMessageItem : MessageItem
    {
        #region Private members

        string mFileName;
        string mRecallNotice;

        #endregion // Private members

        #region Constructor
        public StoredMessageItem (FileInfo file)
        {
            mFileName = file.FullName;
            var notice = new Notice ();

            notice.ReadResults (mFileName);

            ID = notice.UniqueID;
            Title = notice.Title;
            Text = notice.Message;
            WebAddress = notice.MessageUrl;
            DisplayFrequency = notice.DisplayFrequency;
            DisplayOnce = notice.DisplayOnce;

            // A negative frequency or a display-once flag both give zero frequency with
            // display-once set. For example, -5 seconds becomes TimeSpan.Zero, shown once.
            if (DisplayFrequency.TotalSeconds < 0 || DisplayOnce)
            {
                DisplayFrequency = TimeSpan.Zero;
                DisplayOnce = true;
            }

            mDate = new Expiry <DateTime> (notice.ExpiryStartDate, notice.ExpiryEndDate);
            // The date filter is dropped only when both bounds are open-ended.
            if (mDate.Start == DateTime.MinValue && mDate.End == DateTime.MaxValue)
                mDate = null;

            mVersion = new Expiry <Version> (notice.VersionFrom, notice.VersionTo);
            // A range from the default Version (0.0) up to Notice.MaxVersion means no version
            // filter.
            if (mVersion.Start == new Version () && mVersion.End == Notice.MaxVersion)
                mVersion = null;
            mBuild = new Expiry<decimal>(notice.BuildFrom, notice.BuildTo);
            // Builds use a different rule: only when both bounds are zero is the filter dropped.
            if (mBuild.Start == 0 && mBuild.End == 0)
                mBuild = null;
            mProduct = notice.Product;
            mType = (MessageType) notice.Type;
            mRecallNotice = notice.RecallNotice;
            GetLastDisplay ();
        }
        #endregion // Constructor
        
        #region MessageItem overrides

        internal override bool IsValidDisplayType
        {
            get
            {
                // Shown only when none of its type flags are ignored. For example, News (4)
                // against ignored Events|TechTips (24) gives 4 & 24 = 0, so it is shown. Type None
                // (0) always passes.
                if ((mType & FilterSettings.IgnoreTypes) == 0)
                    return true;
                return false;
            }
        }

        public override bool HideNotificationAllowed
        {
            get { return true;  }
        }

        public override bool HideNotification
        {
            get { return ClsConfig.get_HideNotification (ID); }
            set { ClsConfig.set_HideNotification (ID, value); }
        }

        /// <summary>
        /// Errors are swallowed, so a missing or locked file fails silently and the file may
        /// remain.
        /// </summary>
        protected internal override void DeleteFile()
        {
            try
            {
                File.Delete (mFileName);
            }
            catch (System.Exception)
            {
            }
        }

        public override bool DeleteNeeded
        {
            get
            {
                // A notice recalls itself when its recall field holds its own ID.
                if (mRecallNotice == ID)
                    return true;
                return false;
            }
        }

        #endregion // MessageItem overrides

        #region Internal accessors

        internal static string FileExtension
        {
            // MessageList uses this to find the notice files in the licence folder.
            get { return ".ClsMsg"; }
        }

        #endregion // Internal accessors
    }
}
