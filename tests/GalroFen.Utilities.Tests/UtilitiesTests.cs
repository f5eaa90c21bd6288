/*
 * Tests the GalroFen.Utilities settings accessors, the fixed version strings, the trace and
 * request-cache objects, and how stored times and product lists are read back. Every test that
 * touches settings runs inside a using block over a SettingsScope, so the scope is disposed before
 * the test ends. Values are written with Set and then checked through the static accessors, or
 * read raw with SettingsScope.Get.
 */
using System;
using GalroFen.Utilities;
using Xunit;

public class UtilitiesTests {
	[Fact]
	public void SettingsReadAndWrittenInTheRegistry() {
		using (SettingsScope settings = new SettingsScope()) {
			// Settings written under a null subkey are read back through ClsConfig, Registry and
			// FileLocation alike, as the asserts below show.
			settings.Set(null, "ProductNumber", 3);
			settings.Set(null, "LicenseServiceURL", "http://127.0.0.1:1/licensing");
			settings.Set(null, "RevokeServiceURL", "http://127.0.0.1:1/notify");
			settings.Set(null, "LicenseFolder", "/tmp/licences");
			settings.Set(null, "IgnoreMessageTypes", 12);
			settings.Set(null, "GracePeriod", 20800);
			settings.Set(null, "LicenseExpiryTime", 86400);
			settings.Keep(null, "LastMessageDisplayTime");
			Assert.Equal(3, (int)ClsConfig.ProductNumber);
			Assert.Equal("http://127.0.0.1:1/licensing", ClsConfig.LicenseServiceURL);
			Assert.Equal("http://127.0.0.1:1/notify", Registry.RevokeServiceURL);
			Assert.Equal("/tmp/licences", FileLocation.LicenseFolder);
			Assert.Equal(12, ClsConfig.IgnoreMessageTypes);
			// GracePeriod is checked as a count of days after 1 January 1970. LicenseExpiryTime,
			// below, is checked as seconds after the same date, so 86400 becomes 2 January 1970.
			Assert.Equal(new DateTime(1970, 1, 1).AddDays(20800), ClsConfig.GracePeriod);
			Assert.Equal(new DateTime(1970, 1, 2), ClsConfig.LicenseExpiryTime);

			DateTime shown = new DateTime(2026, 5, 1, 10, 30, 0);
			ClsConfig.LastMessageDisplayTime = shown;
			Assert.Equal(shown, ClsConfig.LastMessageDisplayTime);
			// A GUID in the id keeps these per-message values apart from any existing message
			// entry.
			string id = "test-" + Guid.NewGuid();
			ClsConfig.set_MessageLastDisplayTime(id, shown);
			ClsConfig.set_HideNotification(id, true);
			Assert.Equal(shown, ClsConfig.get_MessageLastDisplayTime(id));
			Assert.True(ClsConfig.get_HideNotification(id));
			// After a reset the display time reads as DateTime.MinValue. After DeleteMessage the
			// hide flag reads false and the raw LastDisplayTime value under Messages\<id> reads
			// null.
			ClsConfig.ResetMessageLastDisplayTime(id);
			Assert.Equal(DateTime.MinValue, ClsConfig.get_MessageLastDisplayTime(id));
			ClsConfig.DeleteMessage(id);
			Assert.False(ClsConfig.get_HideNotification(id));
			Assert.Null(SettingsScope.Get("Messages\\" + id, "LastDisplayTime"));
		}
	}

	[Fact]
	public void VersionStrings() {
		Assert.Equal("2026.2", Versioning.MajorVersion);
		Assert.Equal("2026.2", Versioning.DisplayVersion);
		Assert.Equal("16", Versioning.BuildStamp);
	}

	[Fact]
	public void AlwaysLogTurnsEveryCategoryOnInTheTraceSettings() {
		using (SettingsScope settings = new SettingsScope()) {
			settings.Set("Trace", "LoggingMask", 1);
			settings.Set("Trace", "AlwaysLog", 0);
			using (ClsTraceManaged trace = new ClsTraceManaged()) {
				// The mask and flag are read only after the trace object has been disposed at the
				// end of its using block.
				trace.AlwaysLog();
			}
			Assert.Equal(131071, SettingsScope.Get("Trace", "LoggingMask"));
			Assert.Equal(1, SettingsScope.Get("Trace", "AlwaysLog"));
		}
	}

	[Fact]
	public void RequestCacheRecordsSent() {
		using (SettingsScope settings = new SettingsScope()) {
			settings.Set("RequestCache", "Sent", 0);
			using (WebRequestCache cache = new WebRequestCache()) {
				// Sent is checked after the cache is disposed, and true is expected to be stored
				// as 1.
				cache.Sent = true;
			}
			Assert.Equal(1, SettingsScope.Get("RequestCache", "Sent"));
		}
	}

	[Fact]
	public void TimesOfZeroOrLessReadAsUnsetAndTimesAfter2038Overflow() {
		using (SettingsScope settings = new SettingsScope()) {
			settings.Set(null, "LicenseExpiryTime", 0);
			settings.Set(null, "GracePeriod", -1);
			settings.Keep(null, "LastMessageDisplayTime");
			// A stored zero and a stored negative time both read back as DateTime.MinValue.
			// Writing a display time in February 2038 is expected to throw OverflowException.
			Assert.Equal(DateTime.MinValue, ClsConfig.LicenseExpiryTime);
			Assert.Equal(DateTime.MinValue, ClsConfig.GracePeriod);
			Assert.Throws<OverflowException>(() => ClsConfig.LastMessageDisplayTime = new DateTime(2038, 2, 1));
		}
	}

	[Fact]
	public void ProductAllNeedsNoInstalledProduct() {
		using (SettingsScope settings = new SettingsScope()) {
			settings.Set(null, "Products", "Radan, EdgeCam");
			// Product.All is expected to match although the list names only Radan and EdgeCam,
			// while AlphaCam, which is not in the list, does not match.
			Assert.True(ClsConfigProduct.ProductFlagsContain((int)ClsConfigProduct.Product.All));
			Assert.True(ClsConfigProduct.ProductFlagsContain((int)ClsConfigProduct.Product.EdgeCam));
			Assert.False(ClsConfigProduct.ProductFlagsContain((int)ClsConfigProduct.Product.AlphaCam));
		}
	}
}
