/*
 * Each value's previous state is recorded before it is written, and Dispose replays the restores
 * newest first. If a value is written twice, as GracePeriod is by the constructor and then a test,
 * the restore of the state from before the first write runs last and wins.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

// Sets values under the real HKCU settings key and puts the old ones back on Dispose.
internal sealed class SettingsScope : IDisposable {
	internal const string Key = @"Software\Sample Vendor\CLS";
	private readonly List<Action> m_restore = new List<Action>();

	internal void Keep(string subKey, string name) {
		string path = subKey == null ? Key : Key + "\\" + subKey;
		object old;
		using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path)) {
			old = key == null ? null : key.GetValue(name);
		}
		m_restore.Add(() => {
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path)) {
				if (old == null) {
					// A value that did not exist before is removed again; false stops an error
					// when it is already gone.
					key.DeleteValue(name, false);
				} else {
					key.SetValue(name, old);
				}
			}
		});
	}

	internal void Set(string subKey, string name, object value) {
		Keep(subKey, name);
		using (RegistryKey key = Registry.CurrentUser.CreateSubKey(subKey == null ? Key : Key + "\\" + subKey)) {
			key.SetValue(name, value);
		}
	}

	internal static object Get(string subKey, string name) {
		using (RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey == null ? Key : Key + "\\" + subKey)) {
			return key == null ? null : key.GetValue(name);
		}
	}

	public void Dispose() {
		m_restore.Reverse();
		m_restore.ForEach(restore => restore());
	}
}
