/*
 * Builds the list of messages for the message bubble. The constructor first adds a grace-period
 * item, and possibly a licence-expiry item, then adds one item per stored notice file in the
 * licence folder, then sorts them all with MessageItem.Compare. Callers then narrow the list with
 * FilterValidMessages and FilterNotificationNeeded, and call OnMessagesDisplayed once the messages
 * are shown. Read failures are written to the console and never thrown, so the list may be
 * partial.
 */
using System;
using System.IO;
using System.Collections.Generic;
using GalroFen.Utilities;

namespace GalroFen.MessageBubble
{
    public class MessageList : System.Collections.IEnumerable
    {
        #region Private fields
        List<MessageItem> mMessageList;
        /// <summary>
        /// Static and internal, so reads of stored files are serialized across every MessageList
        /// instance and with any other code in the assembly that locks it.
        /// </summary>
        internal static Object StoredMessageProtect = new object();
        #endregion // Private fields

        #region Constructor
        public MessageList ()
        {
            mMessageList = new List<MessageItem> ();
            // Construction never fails. After an error the list keeps the items added so far, and
            // sorting is skipped.
            try
            {
                BuildMessageList ();
            }
            catch (System.Exception err)
            {
                Console.WriteLine ("Failed building message list: {0}", err.ToString ());
            }
        }
        #endregion // Constructor

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
        {
            return mMessageList.GetEnumerator ();
        }

        #endregion IEnumerable Members

        #region Message reading/writing

        private void ReadStoredMessages ()
        {
            lock (StoredMessageProtect)
            {
                try
                {
                    DirectoryInfo folder = new DirectoryInfo (FileLocation.LicenseFolder);
                    FileInfo[] noticeFiles = folder.GetFiles ("*" + StoredMessageItem.FileExtension);
                    foreach (FileInfo noticeFile in noticeFiles)
                    {
                        // The per-file try means one unreadable notice is logged and skipped, and
                        // the other files are still loaded.
                        try
                        {
                            MessageItem item = new StoredMessageItem (noticeFile);
                            mMessageList.Add (item);
                        }

                        catch (System.Exception err)
                        {
                            Console.WriteLine ("Failed reading message {0}: {1}", noticeFile.ToString (), err.ToString ());
                        }
                    }
                }

                catch (System.Exception errCatchAll)
                {
                    Console.WriteLine ("The process failed: {0}", errCatchAll.ToString ());
                }
            }
        }
        #endregion // Message reading/writing

        #region Public accessors

        public Boolean IsEmpty
        {
            get { return mMessageList.Count == 0; }
        }

        public int Count
        {
            get { return mMessageList.Count; }
        }

        public MessageItem GetFirstMessage ()
        {
            // Throws when the list is empty, so check IsEmpty first. After sorting, this is the
            // item that MessageItem.Compare ranks first.
            return mMessageList[0];
        }

        #endregion // Public accessors

        #region Public methods

        public void OnMessagesDisplayed ()
        {
            // One timestamp is taken so the config and every item record the same display time.
            DateTime viewTime = DateTime.Now;
            ClsConfig.LastMessageDisplayTime = viewTime;
            // This locks the list itself, not StoredMessageProtect.
            lock (mMessageList)
            {
                foreach (MessageItem item in mMessageList)
                {
                    item.MessageShown (viewTime);
                }
            }
        }

        #endregion // Public methods

        #region Private Message methods

        private void BuildMessageList ()
        {
            // Reset runs before any item is built, so the expiry calculation below reads
            // FilterSettings.TimeNow from this build.
            FilterSettings.Reset ();
            GetExpiryMessages ();
            ReadStoredMessages ();
            // Sorting after both sources orders the grace and expiry items together with the
            // stored notices.
            mMessageList.Sort (MessageItem.Compare);
        }

        public void FilterNotificationNeeded ()
        {
            mMessageList.RemoveAll (item => !item.IsNotificationNeeded ());
        }

        public void FilterValidMessages ()
        {
            // A recalled notice is deleted for good, its file and its settings.
            mMessageList.FindAll (item => item.DeleteNeeded).ForEach (item => item.Delete ());
            // FindAll returns a separate list, so the Delete calls are not made while enumerating
            // mMessageList itself.
            mMessageList.RemoveAll (item => !item.IsValid ());
        }

        private void GetExpiryMessages ()
        {
            var graceMessage = new GraceMessageItem (ClsConfig.GracePeriod);
            mMessageList.Add (graceMessage);
            // An expiry item is considered only when the grace item is not valid. An expiry time
            // of DateTime.MinValue is treated as unset and adds nothing.
            if (!graceMessage.IsValid ())
            {
                DateTime endTime = ClsConfig.LicenseExpiryTime;
                if (endTime != DateTime.MinValue)
                {
                    // Days truncates toward zero: 2 days 23 hours left gives 2, and 1.5 days past
                    // expiry gives -1.
                    TimeSpan timeLeft = endTime - FilterSettings.TimeNow;
                    var expiryMessage = new ExpiryMessageItem (timeLeft.Days);
                    mMessageList.Add(expiryMessage);
                }
            }
        }
        #endregion // Private methods
    }
}
