/*
 * These tests check how MessageList picks notices. It reads .ClsMsg files from a fresh temporary
 * licence folder and adds the built-in GracePeriod and LicenseExpiry notices, driven by registry
 * settings that SettingsScope writes and later restores. Build runs the validity filter, the
 * notification-needed filter or both, so each test can check one stage alone. Dispose first
 * removes the per-notice data that ClsConfig keeps for each id, then the folder, and restores the
 * settings last.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using GalroFen.MessageBubble;
using GalroFen.Utilities;
using Xunit;

public class MessageBubbleTests : IDisposable {
	private readonly SettingsScope m_settings = new SettingsScope();
	/// <summary>
	/// A GUID in the name gives each test instance its own folder, so notices from one test never
	/// appear in another.
	/// </summary>
	private readonly string m_folder = Path.Combine(Path.GetTempPath(), "clsmsg-" + Guid.NewGuid());
	private readonly List<string> m_ids = new List<string>();

	public MessageBubbleTests() {
		Directory.CreateDirectory(m_folder);
		m_settings.Set(null, "LicenseFolder", m_folder);
		// Both values start at 0, so the tests that set no expiry, such as the one on dates and
		// versions, see no built-in notice.
		m_settings.Set(null, "GracePeriod", 0);
		m_settings.Set(null, "LicenseExpiryTime", 0);
		// Type 8 is ignored, which is why the notice with <Type>8</Type> in the notification test
		// is dropped.
		m_settings.Set(null, "IgnoreMessageTypes", 8);
		m_settings.Set(null, "Products", "Radan");
		// This value is only kept, not set, because OnMessagesDisplayed writes it during the test
		// and Dispose must put the old value back.
		m_settings.Keep(null, "LastMessageDisplayTime");
		// Clearing the last display time of both built-in notices means an earlier display cannot
		// stop them being due.
		m_settings.Set("Messages\\GracePeriod", "LastDisplayTime", 0);
		m_settings.Set("Messages\\LicenseExpiry", "LastDisplayTime", 0);
	}

	public void Dispose() {
		m_ids.ForEach(ClsConfig.DeleteMessage);
		Directory.Delete(m_folder, true);
		m_settings.Dispose();
	}

	// Writes a notice file in GalroFen.Web's Notice shape; {id} in the fields is its UniqueID.
	private string Notice(string fields) {
		string id = Guid.NewGuid().ToString();
		m_ids.Add(id);
		File.WriteAllText(Path.Combine(m_folder, id + ".ClsMsg"), "<Notice><UniqueID>" + id + "</UniqueID><Title>" + id +
			"</Title><Data><Text>text</Text></Data>" + fields.Replace("{id}", id) + "</Notice>");
		return id;
	}

	private static string Day(int days) {
		// The invariant culture keeps the yyyy-MM-dd text the same whatever the machine's culture
		// is.
		return DateTime.Today.AddDays(days).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
	}

	private static int RegTime(DateTime time) {
		// Whole seconds since 1970-01-01; for example, 1970-01-02 00:00 gives 86400.
		return (int)(time - new DateTime(1970, 1, 1)).TotalSeconds;
	}

	private static List<MessageItem> Build(bool valid, bool needed) {
		// A new list reads the folder and settings as they are at the time of the call, which is
		// why settings may change between Notice calls and Build.
		MessageList list = new MessageList();
		if (valid) {
			list.FilterValidMessages();
		}
		if (needed) {
			list.FilterNotificationNeeded();
		}
		return list.Cast<MessageItem>().ToList();
	}

	private static string[] Ids(List<MessageItem> items) {
		return items.Select(item => item.ID).ToArray();
	}

	[Fact]
	public void DueNoticesShownAndTheirDisplayRecorded() {
		m_settings.Set(null, "LicenseExpiryTime", RegTime(DateTime.Now.AddDays(10)));
		string news = Notice("<MessageUrl>http://127.0.0.1/news</MessageUrl><DisplayFrequency>P7D</DisplayFrequency>");
		MessageList list = new MessageList();
		list.FilterValidMessages();
		list.FilterNotificationNeeded();
		Assert.Equal(new[] { "LicenseExpiry", news }, Ids(list.Cast<MessageItem>().ToList()));

		NotificationMessage message = new NotificationMessage(list.GetFirstMessage(), list.Count > 1);
		Assert.Equal("Your licence expires in 9 days", message.Title);
		Assert.True(message.OtherMessages);
		message.MessageShown();
		list.OnMessagesDisplayed();
		// A second OnMessagesDisplayed on another thread must return within 5 seconds; Wait gives
		// false otherwise.
		Assert.True(System.Threading.Tasks.Task.Run(list.OnMessagesDisplayed).Wait(5000));
		Assert.True(ClsConfig.get_MessageLastDisplayTime(news) > DateTime.Now.AddMinutes(-1));
		Assert.True(ClsConfig.LastMessageDisplayTime > DateTime.Now.AddMinutes(-1));
		// Once the display is recorded, neither the weekly notice nor the expiry notice is due
		// again.
		Assert.Empty(Build(true, true));
	}

	[Fact]
	public void GraceNoticeWhileTheGracePeriodRunsElseTheExpiryNoticeByDaysLeft() {
		m_settings.Set(null, "LicenseExpiryTime", RegTime(DateTime.Now.AddDays(-2)));
		// GracePeriod is in days since 1970, unlike LicenseExpiryTime in seconds. Here it is set
		// three days ahead while the licence expired two days ago.
		m_settings.Set(null, "GracePeriod", (int)(DateTime.Today.AddDays(3) - new DateTime(1970, 1, 1)).TotalDays);
		Assert.Equal(new[] { "GracePeriod" }, Ids(Build(true, false)));

		m_settings.Set(null, "GracePeriod", 0);
		// This helper moves the expiry to now plus the given days and returns the title of the one
		// built-in notice, or null when none is valid, as at 40 days.
		Func<double, string> title = days => {
			m_settings.Set(null, "LicenseExpiryTime", RegTime(DateTime.Now.AddDays(days)));
			return Build(true, false).Select(item => item.Title).SingleOrDefault();
		};
		Assert.Equal("Your licence has expired", title(-2));
		Assert.Equal("Your licence expires today", title(0.5));
		Assert.Equal("Your licence expires tomorrow", title(1.9));
		Assert.Null(title(40));
	}

	[Fact]
	public void ValidNoticesKeepInclusiveDatesVersionRangeAndInstalledProduct() {
		string dated = Notice("<ExpiryStartDate>" + Day(-1) + "</ExpiryStartDate><ExpiryEndDate>" + Day(1) + "</ExpiryEndDate>");
		Notice("<ExpiryStartDate>" + Day(1) + "</ExpiryStartDate><ExpiryEndDate>" + Day(5) + "</ExpiryEndDate>");
		Notice("<ExpiryStartDate>" + Day(-5) + "</ExpiryStartDate><ExpiryEndDate>" + Day(-1) + "</ExpiryEndDate>");
		Notice("<ExpiryEndDate>" + Day(-1) + "</ExpiryEndDate>");
		Notice("<ExpiryStartDate>" + Day(3) + "</ExpiryStartDate>");
		string inRange = Notice("<VersionFrom>2026.1</VersionFrom><VersionTo>" + Versioning.MajorVersion + "</VersionTo>");
		Notice("<VersionFrom>2026.3</VersionFrom>");
		string installed = Notice("<Product>Radan</Product>");
		Notice("<Product>AlphaCam</Product>");
		// With version 2026.1.610, the Radan ranges 2025.3–2027.1 and 2026.0–2026.5 are kept, and
		// 2027.1–2028.3 and 2020.1–2021.1 are dropped.
		m_settings.Set(null, "ProductVersion", "2026.1.610");
		Notice("<Product>Radan</Product><VersionFrom>2027.1</VersionFrom><VersionTo>2028.3</VersionTo>");
		Notice("<Product>Radan</Product><VersionFrom>2020.1</VersionFrom><VersionTo>2021.1</VersionTo>");
		string around = Notice("<Product>Radan</Product><VersionFrom>2025.3</VersionFrom><VersionTo>2027.1</VersionTo>");
		string within = Notice("<Product>Radan</Product><VersionFrom>2026.0</VersionFrom><VersionTo>2026.5</VersionTo>");
		// Both sides are sorted because the test does not check the list order.
		Assert.Equal(new[] { dated, inRange, installed, around, within }.OrderBy(id => id), Ids(Build(true, false)).OrderBy(id => id));
	}

	[Fact]
	public void NeededNoticesFollowDisplayOnceFrequencyIgnoredTypesAndHideSortsLast() {
		string once = Notice("<DisplayOnce>true</DisplayOnce>");
		string weekly = Notice("<DisplayFrequency>P7D</DisplayFrequency>");
		string always = Notice("");
		string ignored = Notice("<Type>8</Type>");
		string hidden = Notice("");
		ClsConfig.set_HideNotification(hidden, true);
		foreach (string id in new[] { once, weekly, always }) {
			// All three were shown a day ago: the display-once notice and the weekly notice are
			// not due, and the notice with no rule is due again.
			ClsConfig.set_MessageLastDisplayTime(id, DateTime.Now.AddDays(-1));
		}
		// Without filters the hidden notice is still listed, and it comes last.
		Assert.Equal(hidden, Build(false, false).Last().ID);
		Assert.Equal(new[] { always }, Ids(Build(true, true)));
	}

	[Fact]
	public void RecalledNoticeDeletedAndUnreadableFileSkipped() {
		string recalled = Notice("<RecallNotice>{id}</RecallNotice>");
		ClsConfig.set_HideNotification(recalled, true);
		File.WriteAllText(Path.Combine(m_folder, "broken.ClsMsg"), "not xml");
		string good = Notice("");
		// The unreadable file is skipped without failing the build, and the recalled notice is
		// dropped.
		Assert.Equal(new[] { good }, Ids(Build(true, false)));
		Assert.False(File.Exists(Path.Combine(m_folder, recalled + ".ClsMsg")));
		Assert.False(ClsConfig.get_HideNotification(recalled));
	}
}
