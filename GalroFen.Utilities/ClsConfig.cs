using System;
using System.IO;
using Microsoft.Win32;

namespace GalroFen.Utilities {
	/// <summary>
	/// Settings kept in HKCU\Software\REGISTRY_COMPANY\PRODUCT_ATTRIBUTE; per-message values sit in
	/// its Messages\id subkeys. Times are RegTime seconds, the grace period end a RegDay.
	/// </summary>
	public partial struct ClsConfig {
		private const string SettingsKey = "Software\\" + ClsVersion.version.REGISTRY_COMPANY + "\\" + ClsVersion.version.PRODUCT_ATTRIBUTE;

		private const string MessagesKey = "Messages\\";

		/// <summary>
		/// Null when not set, so the service proxy keeps its own address.
		/// </summary>
		public static string LicenseServiceURL {
			get { return GetString(null, "LicenseServiceURL"); }
		}

		public static int IgnoreMessageTypes {
			get { return GetInt(null, "IgnoreMessageTypes"); }
		}

		/// <summary>
		/// The installed product's version; this release's version when not set.
		/// </summary>
		public static string ProductVersion {
			get { return GetString(null, "ProductVersion") ?? ClsVersion.version.RELEASE_VERSION_STRING; }
		}

		/// <summary>
		/// The last day of the grace period; MinValue when there is none.
		/// </summary>
		public static DateTime GracePeriod {
			get { return RegDayToDateTime(GetInt(null, "GracePeriod")); }
		}

		public static DateTime LicenseExpiryTime {
			get { return RegTimeToDateTime(GetInt(null, "LicenseExpiryTime")); }
		}

		public static DateTime LastMessageDisplayTime {
			get { return RegTimeToDateTime(GetInt(null, "LastMessageDisplayTime")); }
			set { SetSetting(null, "LastMessageDisplayTime", DateTimeToRegTime(value)); }
		}

		public static DateTime get_MessageLastDisplayTime(string id) {
			return RegTimeToDateTime(GetInt(MessagesKey + id, "LastDisplayTime"));
		}

		public static void set_MessageLastDisplayTime(string id, DateTime time) {
			SetSetting(MessagesKey + id, "LastDisplayTime", DateTimeToRegTime(time));
		}

		public static void ResetMessageLastDisplayTime(string id) {
			SetSetting(MessagesKey + id, "LastDisplayTime", 0);
		}

		public static void DeleteMessage(string id) {
			Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(SettingsKey + "\\" + MessagesKey + id, false);
		}

		public static bool get_HideNotification(string id) {
			return GetInt(MessagesKey + id, "HideNotification") != 0;
		}

		public static void set_HideNotification(string id, bool hide) {
			SetSetting(MessagesKey + id, "HideNotification", hide ? 1 : 0);
		}

		internal static object GetSetting(string subKey, string name) {
			using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(subKey == null ? SettingsKey : SettingsKey + "\\" + subKey)) {
				return key == null ? null : key.GetValue(name);
			}
		}

		/// <summary>
		/// Null when the value is missing or empty.
		/// </summary>
		internal static string GetString(string subKey, string name) {
			string value = GetSetting(subKey, name) as string;
			return string.IsNullOrEmpty(value) ? null : value;
		}

		internal static int GetInt(string subKey, string name) {
			object value = GetSetting(subKey, name);
			return value == null ? 0 : Convert.ToInt32(value);
		}

		internal static void SetSetting(string subKey, string name, object value) {
			using (RegistryKey key = CreateKey(subKey)) {
				key.SetValue(name, value);
			}
		}

		internal static RegistryKey CreateKey(string subKey) {
			return Microsoft.Win32.Registry.CurrentUser.CreateSubKey(subKey == null ? SettingsKey : SettingsKey + "\\" + subKey);
		}
	}

	public static class Registry {
		/// <summary>
		/// The customer notification service's address; null when not set.
		/// </summary>
		public static string RevokeServiceURL {
			get { return ClsConfig.GetString(null, "RevokeServiceURL"); }
		}
	}

	public static class FileLocation {
		/// <summary>
		/// The licence folder setting, else the company's folder under the local application data.
		/// </summary>
		public static string LicenseFolder {
			get {
				return ClsConfig.GetString(null, "LicenseFolder") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ClsVersion.version.REGISTRY_COMPANY, ClsVersion.version.PRODUCT_ATTRIBUTE);
			}
		}
	}
}
