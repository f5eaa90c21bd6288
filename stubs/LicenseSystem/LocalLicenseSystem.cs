// Stand-in for the local licence system behind the wizard's native helper (USB security keys,
// licence servers on the network with their profiles and licences, licence test, install, update).
// It reports the keys, servers, profiles and licences that its settings file lists and refuses
// every licence: no call here ever grants one. The settings file is named by the environment
// variable LICENSESYSTEM_SETTINGS, else LicenseSystem.settings in the program folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace LicenseSystem
{
	public class UsbKey
	{
		public string Name;
		public string LockCode;
		public string RecoveryCode;
		public uint Number;
		public int Type;
	}

	public class NetworkLicense
	{
		public string Server;
		public string Code;
		public string Name;
		public int Count;
		/// <summary>Code of the reseller licence this one is expanded from, or "".</summary>
		public string Parent;
	}

	public class LicenseResult
	{
		public bool Granted;
		public string Message;
	}

	public static class LocalLicenseSystem
	{
		public static string SettingsPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("LICENSESYSTEM_SETTINGS");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LicenseSystem.settings");
				}
				return path;
			}
		}

		public static List<UsbKey> SearchKeys()
		{
			List<UsbKey> keys = new List<UsbKey>();
			foreach (string[] value in Values("key"))
			{
				UsbKey key = new UsbKey { Name = value[0], LockCode = value.Length > 1 ? value[1] : "", RecoveryCode = value.Length > 2 ? value[2] : "" };
				uint.TryParse(value.Length > 3 ? value[3] : "", out key.Number);
				int.TryParse(value.Length > 4 ? value[4] : "", out key.Type);
				keys.Add(key);
			}
			return keys;
		}

		public static List<string> SearchServers()
		{
			List<string> servers = new List<string>();
			foreach (string[] value in Values("server"))
			{
				servers.Add(value[0]);
			}
			return servers;
		}

		public static List<string> Profiles(string server)
		{
			List<string> profiles = new List<string>();
			foreach (string[] value in Values("profile"))
			{
				if (value.Length > 1 && SameName(value[0], server))
				{
					profiles.Add(value[1]);
				}
			}
			return profiles;
		}

		public static List<NetworkLicense> Licenses(string server)
		{
			List<NetworkLicense> licenses = new List<NetworkLicense>();
			foreach (string[] value in Values("license"))
			{
				if (value.Length > 3 && SameName(value[0], server))
				{
					int count;
					int.TryParse(value[3], out count);
					licenses.Add(new NetworkLicense { Server = value[0], Code = value[1], Name = value[2], Count = count, Parent = value.Length > 4 ? value[4] : "" });
				}
			}
			return licenses;
		}

		/// <summary>
		/// A listed key by name, or null for a key the settings do not list.
		/// </summary>
		public static UsbKey FindKey(string keyName)
		{
			foreach (UsbKey key in SearchKeys())
			{
				if (SameName(key.Name, keyName))
				{
					return key;
				}
			}
			return null;
		}

		public static LicenseResult TestLicense(string target, int product, bool maintenance)
		{
			return Refuse(target, "no " + (maintenance ? "maintenance " : "") + "licence for product " + product);
		}

		public static LicenseResult Install(string keyName, string serverCode, string licenseData)
		{
			return Refuse(keyName, "the licence for server code " + serverCode + " was not installed");
		}

		public static LicenseResult InstallFile(string keyName, string serverCode, string licenseFile)
		{
			return Refuse(keyName, "the licence file " + Path.GetFileName(licenseFile) + " was not installed");
		}

		public static LicenseResult UpdateKey(string keyName, string keyFile)
		{
			return Refuse(keyName, "the key update was not applied");
		}

		private static LicenseResult Refuse(string target, string what)
		{
			if (string.IsNullOrEmpty(target))
			{
				target = "no key or server";
			}
			return new LicenseResult { Granted = false, Message = "Licence refused by " + target + ": " + what + "." };
		}

		private static bool SameName(string a, string b)
		{
			return string.Equals((a ?? "").Trim(), (b ?? "").Trim(), StringComparison.OrdinalIgnoreCase);
		}

		private static IEnumerable<string[]> Values(string name)
		{
			string path = SettingsPath;
			if (!File.Exists(path))
			{
				yield break;
			}
			foreach (string raw in File.ReadAllLines(path))
			{
				string line = raw.Trim();
				int equals = line.IndexOf('=');
				if (line.StartsWith("#") || equals <= 0 || line.Substring(0, equals).Trim() != name)
				{
					continue;
				}
				string[] value = line.Substring(equals + 1).Split('|');
				for (int i = 0; i < value.Length; i++)
				{
					value[i] = value[i].Trim();
				}
				if (value[0].Length > 0)
				{
					yield return value;
				}
			}
		}
	}
}
