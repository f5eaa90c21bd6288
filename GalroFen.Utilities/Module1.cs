/*
 * Gives pointer-based callers HGlobal memory blocks, version strings made once, a shared
 * reference-counted trace object, a password file and a request cache, all backed by registry
 * settings read and written through ClsConfig. Managed strings and registry keys kept inside the
 * unmanaged structs are stored as GCHandle values in long fields. Each struct therefore needs its
 * Construct call before use and its Destroy call to free those handles. s_lock guards the static
 * pointers.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using GalroFen.Utilities;
using Microsoft.Win32;

/// <summary>
/// The product number as the native side passes it; its values are ClsConfigProduct.Product's.
/// </summary>
public enum ClsProduct : int {
}

/// <summary>
/// The shared trace object: reference count, category mask and always-log flag.
/// </summary>
internal struct ClsTrace {
	/// <summary>
	/// Counts AcquireTrace calls not yet matched by ReleaseTrace.
	/// </summary>
	internal int m_refCount;
	internal uint m_mask;
	internal int m_alwaysLog;
}

/// <summary>
/// The licence folder's password file: its path and password (GCHandles) and commute flag.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct CLS_Password {
	/// <summary>
	/// GCHandle, stored as a long, whose target is the password file's full path.
	/// </summary>
	internal long m_fileName;
	/// <summary>
	/// GCHandle whose target starts as null and becomes the text of a Password= line.
	/// </summary>
	internal long m_password;
	internal int m_commuteAllowed;
}

/// <summary>
/// The request cache's settings key (a GCHandle) and its Sent flag.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct RequestCache {
	/// <summary>
	/// GCHandle to the open RequestCache registry key.
	/// </summary>
	internal long m_key;
	internal int m_sent;
}

namespace ATL {
	internal unsafe struct CStringW {
		internal char* m_pszData;
	}
}

internal unsafe partial class Module1 {
	private const string PasswordFileName = "Password.dat";

	private static readonly object s_lock = new object();

	private static ClsTrace* s_trace;

	private static ATL.CStringW* s_majorVersion;

	private static ATL.CStringW* s_displayVersion;

	private static ATL.CStringW* s_buildStamp;

	/// <summary>
	/// Blocks come from the HGlobal heap, so only delete, which uses FreeHGlobal, may release them.
	/// </summary>
	internal static void* @new(ulong size) {
		return Marshal.AllocHGlobal((IntPtr)(long)size).ToPointer();
	}

	internal static void delete(void* pointer, ulong size) {
		Marshal.FreeHGlobal((IntPtr)pointer);
	}

	internal static ClsProduct GetProductNumber() {
		return (ClsProduct)ClsConfig.GetInt(null, "ProductNumber");
	}

	internal static char* GetStringData(ATL.CStringW* text) {
		return text->m_pszData;
	}

	internal static void* GetMajorVersion() {
		return VersionString(ref s_majorVersion, ClsVersion.version.MAJOR_VERSION_STRING);
	}

	internal static void* GetDisplayVersion() {
		return VersionString(ref s_displayVersion, ClsVersion.version.DISPLAY_VERSION_STRING);
	}

	internal static void* GetBuildStamp() {
		return VersionString(ref s_buildStamp, ClsVersion.version.BUILD_STAMP_STRING);
	}

	/// <summary>
	/// The version strings are made once and live as long as the process, as static native strings do.
	/// </summary>
	private static ATL.CStringW* VersionString(ref ATL.CStringW* slot, string text) {
		lock (s_lock) {
			if (slot == null) {
				// The slot is filled under s_lock only after the string is in place, so concurrent
				// first callers all get the same block.
				ATL.CStringW* created = (ATL.CStringW*)@new((ulong)sizeof(ATL.CStringW));
				created->m_pszData = (char*)Marshal.StringToHGlobalUni(text).ToPointer();
				slot = created;
			}
			return slot;
		}
	}

	internal static ClsTrace* AcquireTrace() {
		lock (s_lock) {
			if (s_trace == null) {
				s_trace = (ClsTrace*)@new((ulong)sizeof(ClsTrace));
				s_trace->m_refCount = 0;
				// The registry keeps the mask as a signed DWORD: 0x80000000 is stored as
				// -2147483648, and this cast turns it back into 0x80000000. A missing value gives
				// 0.
				s_trace->m_mask = (uint)ClsConfig.GetInt("Trace", "LoggingMask");
				s_trace->m_alwaysLog = ClsConfig.GetInt("Trace", "AlwaysLog");
			}
			// Every caller shares the one block; the count records how many hold it.
			s_trace->m_refCount++;
			return s_trace;
		}
	}

	internal static void ReleaseTrace(ClsTrace* trace) {
		lock (s_lock) {
			trace->m_refCount--;
			if (trace->m_refCount <= 0) {
				// The last release frees the block, and clearing s_trace lets the next
				// AcquireTrace build a new one from the current registry values.
				delete(trace, (ulong)sizeof(ClsTrace));
				if (trace == s_trace) {
					s_trace = null;
				}
			}
		}
	}

	internal static void SetLoggingMask(uint mask) {
		lock (s_lock) {
			if (s_trace != null) {
				s_trace->m_mask = mask;
			}
			// Persisted even when no trace exists, so a trace acquired later starts with the new
			// mask.
			ClsConfig.SetSetting("Trace", "LoggingMask", (int)mask);
		}
	}

	internal static void SetAlwaysLog([MarshalAs(UnmanagedType.U1)] bool alwaysLog) {
		lock (s_lock) {
			if (s_trace != null) {
				s_trace->m_alwaysLog = alwaysLog ? 1 : 0;
			}
			ClsConfig.SetSetting("Trace", "AlwaysLog", alwaysLog ? 1 : 0);
		}
	}

	internal static CLS_Password* ConstructPassword(CLS_Password* password) {
		// The path is LicenseFolder joined with Password.dat, and the password handle starts out
		// pointing at null.
		password->m_fileName = AllocString(Path.Combine(FileLocation.LicenseFolder, PasswordFileName));
		password->m_password = AllocString(null);
		password->m_commuteAllowed = 0;
		return password;
	}

	internal static void DestroyPassword(CLS_Password* password) {
		FreeString(password->m_fileName);
		FreeString(password->m_password);
	}

	internal static bool GetCommuteAllowed(CLS_Password* password) {
		return password->m_commuteAllowed != 0;
	}

	internal static void SetCommuteAllowed(CLS_Password* password, [MarshalAs(UnmanagedType.U1)] bool allowed) {
		password->m_commuteAllowed = allowed ? 1 : 0;
	}

	internal static bool IsPasswordSet(CLS_Password* password) {
		// True only once ParsePasswordFile has read a non-empty Password= value.
		return !string.IsNullOrEmpty(GetString(password->m_password));
	}

	internal static bool IsFilePresent(CLS_Password* password) {
		return File.Exists(GetString(password->m_fileName));
	}

	/// <summary>
	/// Reads the "Password=" and "CommuteAllowed=" lines; 0 when read, 1 when the file is missing or
	/// unreadable.
	/// </summary>
	internal static int ParsePasswordFile(CLS_Password* password) {
		string[] lines;
		try {
			// Only I/O and access failures become 1; any other exception reaches the caller.
			lines = File.ReadAllLines(GetString(password->m_fileName));
		} catch (IOException) {
			return 1;
		} catch (UnauthorizedAccessException) {
			return 1;
		}
		foreach (string line in lines) {
			if (line.StartsWith("Password=", StringComparison.Ordinal)) {
				// Retargets the existing handle, so m_password keeps its value and DestroyPassword
				// still frees exactly one handle. A later Password= line replaces an earlier one.
				GCHandle handle = GCHandle.FromIntPtr(new IntPtr(password->m_password));
				handle.Target = line.Substring("Password=".Length);
			} else if (line.StartsWith("CommuteAllowed=", StringComparison.Ordinal)) {
				// Only the text 1, after trimming, allows commuting: CommuteAllowed=true gives 0.
				password->m_commuteAllowed = line.Substring("CommuteAllowed=".Length).Trim() == "1" ? 1 : 0;
			}
		}
		return 0;
	}

	/// <summary>
	/// 0 when written, 1 when the file cannot be written.
	/// </summary>
	internal static int WritePasswordFile(CLS_Password* password) {
		try {
			// A password x with commuting on is written as the lines Password=x and
			// CommuteAllowed=1, the same form ParsePasswordFile reads back.
			File.WriteAllLines(GetString(password->m_fileName), new string[] {
				"Password=" + GetString(password->m_password),
				"CommuteAllowed=" + password->m_commuteAllowed
			});
		} catch (IOException) {
			return 1;
		} catch (UnauthorizedAccessException) {
			return 1;
		}
		return 0;
	}

	internal static RequestCache* ConstructRequestCache(RequestCache* cache) {
		// Opens the key for writing, creating it if needed; the handle keeps it open until
		// DestroyRequestCache closes it.
		RegistryKey key = ClsConfig.CreateKey("RequestCache");
		cache->m_key = GCHandle.ToIntPtr(GCHandle.Alloc(key)).ToInt64();
		cache->m_sent = Convert.ToInt32(key.GetValue("Sent", 0));
		return cache;
	}

	/// <summary>
	/// Writes the new value through the cached key at once, so the field and the registry stay
	/// equal.
	/// </summary>
	internal static void SetSent(RequestCache* cache, [MarshalAs(UnmanagedType.U1)] bool sent) {
		cache->m_sent = sent ? 1 : 0;
		((RegistryKey)GCHandle.FromIntPtr(new IntPtr(cache->m_key)).Target).SetValue("Sent", cache->m_sent);
	}

	internal static void DestroyRequestCache(RequestCache* cache) {
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(cache->m_key));
		((RegistryKey)handle.Target).Close();
		handle.Free();
		// After the handle is freed the struct must be constructed again before any further use.
		cache->m_key = 0;
	}

	private static long AllocString(string text) {
		// A normal GCHandle keeps the string reachable while only unmanaged memory, which the
		// collector does not scan, refers to it.
		return GCHandle.ToIntPtr(GCHandle.Alloc(text)).ToInt64();
	}

	private static string GetString(long handle) {
		return (string)GCHandle.FromIntPtr(new IntPtr(handle)).Target;
	}

	private static void FreeString(long handle) {
		GCHandle.FromIntPtr(new IntPtr(handle)).Free();
	}
}

namespace GalroFen.Utilities {
	internal partial class Password {
		/// <summary>
		/// Destroys and frees the native password once; later calls do nothing.
		/// </summary>
		private unsafe void ReleasePassword() {
			CLS_Password* ptr = mPassword;
			if (ptr != null) {
				Module1.DestroyPassword(ptr);
				// 24 matches the declared Size of CLS_Password.
				Module1.delete(ptr, 24ul);
				mPassword = null;
			}
		}
	}
}
