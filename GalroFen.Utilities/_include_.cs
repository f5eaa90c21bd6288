/*
 * Exposes native configuration, tracing, password, web request cache and version data to managed
 * code, with each native operation routed through Module1. ClsConfig converts between DateTime and
 * integer counts of seconds or days since the Unix epoch. ClsTraceManaged, Password and
 * WebRequestCache each hold one native pointer set in the constructor and released through
 * Dispose. GC.KeepAlive after native calls keeps the wrapper reachable until each call returns.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using GalroFen;
using GalroFen.Utilities;
using ATL;

namespace GalroFen.Utilities {
	public partial struct ClsConfig {
		public static RmsOnlyState RmsOnly {
			get { return RmsOnlyState.RmsOnly; }
		}

		public static ClsProduct ProductNumber {
			get {
				return Module1.GetProductNumber();
			}
		}

		public static int DefaultMessageUpdateFrequency {
			get { return 15; }
		}

		public enum RmsOnlyState {
			RmsOnly = 1,

			NotSet = 0,

			Legacy = -1
		}

		/// <summary>
		/// Counts of zero or less mean unset and map to DateTime.MinValue; otherwise the seconds
		/// are added to the epoch, so 86400 gives one day after it.
		/// </summary>
		private static DateTime RegTimeToDateTime(int regTime) {
			DateTime result;
			if (regTime <= 0) {
				result = DateTime.MinValue;
			} else {
				DateTime epoch = new DateTime(1970, 1, 1);
				result = epoch;
				result = result.AddSeconds((double)regTime);
			}
			return result;
		}

		/// <summary>
		/// Convert.ToInt32 rounds fractional seconds to the nearest integer and throws
		/// OverflowException beyond the Int32 range, including for DateTime.MinValue, so an unset
		/// value does not convert back.
		/// </summary>
		private static int DateTimeToRegTime(DateTime dateTime) {
			TimeSpan span = new TimeSpan(dateTime.Ticks - new DateTime(1970, 1, 1).Ticks);
			return Convert.ToInt32(span.TotalSeconds);
		}

		/// <summary>
		/// Same rule as RegTimeToDateTime, but counted in whole days, so 1 maps to the day after
		/// the epoch.
		/// </summary>
		private static DateTime RegDayToDateTime(int regDay) {
			DateTime result;
			if (regDay <= 0) {
				result = DateTime.MinValue;
			} else {
				DateTime epoch = new DateTime(1970, 1, 1);
				result = epoch;
				result = result.AddDays((double)regDay);
			}
			return result;
		}

		/// <summary>
		/// TimeSpan.Days truncates toward zero, so 36 hours after the epoch gives 1, while earlier
		/// dates give zero or less, which RegDayToDateTime reads back as MinValue.
		/// </summary>
		private static int DateTimeToRegDay(DateTime dateTime) {
			TimeSpan span = new TimeSpan(dateTime.Ticks - new DateTime(1970, 1, 1).Ticks);
			return span.Days;
		}

		private static DateTime EpochTime {
			get {
				DateTime epoch = new DateTime(1970, 1, 1);
				return epoch;
			}
		}
	}

	public class ClsTraceManaged : IDisposable {
		/// <summary>
		/// Null when no trace is held; Dispose clears it after release so a second Dispose does
		/// nothing.
		/// </summary>
		private unsafe ClsTrace* m_pClsTrace;

		public unsafe ClsTraceManaged() {
			m_pClsTrace = null;
			m_pClsTrace = Module1.AcquireTrace();
			GC.KeepAlive(this);
		}

		private unsafe void ReleaseTrace() {
			ClsTrace* ptr = m_pClsTrace;
			if (ptr != null) {
				Module1.ReleaseTrace(ptr);
				m_pClsTrace = null;
			}
		}

		public unsafe void AlwaysLog() {
			if (m_pClsTrace != null) {
				// 131071 is the OR of every LoggingType flag from ERROR1 through DEBUG_INFO, so
				// all categories are enabled.
				Module1.SetLoggingMask(131071u);
				Module1.SetAlwaysLog(true);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Releases only on explicit disposal; with disposing false the native trace is left as is.
		/// </summary>
		protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				ClsTrace* ptr = m_pClsTrace;
				if (ptr != null) {
					Module1.ReleaseTrace(ptr);
					m_pClsTrace = null;
				}
			}
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// One bit per category, combined by OR into a logging mask.
		/// </summary>
		public enum LoggingType {
			NONE = 0,

			ERROR1 = 1,

			WARNING = 2,

			EPA_CMD = 4,

			EPA_TRANS = 8,

			CLS_ACODE = 16,

			CLS_TAMP = 32,

			CLS_CONN = 64,

			CLS_USER1 = 128,

			RMS_HANDLE = 256,

			LICENSE_UPDATE = 512,

			DONGLE = 1024,

			DATABASE = 2048,

			CLS_API = 4096,

			SPLASH = 8192,

			WEB = 16384,

			EVENT = 32768,

			DEBUG_INFO = 65536
		}
	}

	internal partial class Password : IDisposable {
		/// <summary>
		/// Every member passes this pointer to Module1; it stays null if the allocation returned
		/// null.
		/// </summary>
		private unsafe CLS_Password* mPassword;

		public unsafe Password() {
			// Allocates 24 bytes and constructs the object in place; if construction throws, flag
			// is still false, so the block is freed with the same size before rethrowing.
			CLS_Password* memory = (CLS_Password*)Module1.@new(24ul);
			bool flag = false;
			CLS_Password* _result;
			try {
				if (memory != null) {
					_result = Module1.ConstructPassword(memory);
					flag = true;
				} else {
					_result = null;
					flag = true;
				}
			} catch {
				if (!flag) {
					Module1.delete(memory, 24ul);
				}
				throw;
			}
			mPassword = _result;
			GC.KeepAlive(this);
		}

		private void FinalizePassword() {
			ReleasePassword();
		}

		public unsafe bool CommuteAllowed {
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool _result = Module1.GetCommuteAllowed(mPassword);
				GC.KeepAlive(this);
				return _result;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set {
				Module1.SetCommuteAllowed(mPassword, value);
				GC.KeepAlive(this);
			}
		}

		public unsafe bool IsPasswordSet {
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool _result = Module1.IsPasswordSet(mPassword);
				GC.KeepAlive(this);
				return _result;
			}
		}

		public unsafe bool IsFilePresent {
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				bool _result = Module1.IsFilePresent(mPassword);
				GC.KeepAlive(this);
				return _result;
			}
		}

		public unsafe int ParsePasswordFile() {
			int _result = Module1.ParsePasswordFile(mPassword);
			GC.KeepAlive(this);
			return _result;
		}

		public unsafe int WritePasswordFile() {
			int _result = Module1.WritePasswordFile(mPassword);
			GC.KeepAlive(this);
			return _result;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			ReleasePassword();
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}

	public class WebRequestCache : IDisposable {
		private unsafe RequestCache* m_pCache;

		public unsafe bool Sent {
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				// An assignment is ignored when no cache was constructed.
				RequestCache* ptr = m_pCache;
				if (ptr != null) {
					Module1.SetSent(ptr, value);
				}
				GC.KeepAlive(this);
			}
		}

		public unsafe WebRequestCache() {
			// Same allocate-then-construct pattern as Password, with a 32-byte block matching the
			// size freed in ReleaseCache.
			RequestCache* memory = (RequestCache*)Module1.@new(32ul);
			bool flag = false;
			RequestCache* _result;
			try {
				if (memory != null) {
					_result = Module1.ConstructRequestCache(memory);
					flag = true;
				} else {
					_result = null;
					flag = true;
				}
			} catch {
				if (!flag) {
					Module1.delete(memory, 32ul);
				}
				throw;
			}
			m_pCache = _result;
			GC.KeepAlive(this);
		}

		private unsafe void ReleaseCache() {
			RequestCache* ptr = m_pCache;
			if (ptr != null) {
				// Runs the native destructor before freeing the block; nulling the pointer
				// afterwards makes a second Dispose a no-op.
				Module1.DestroyRequestCache(ptr);
				Module1.delete(ptr, 32ul);
				m_pCache = null;
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				ReleaseCache();
			}
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}

	/// <summary>
	/// Each property copies the character data of the native wide string from Module1 into a new
	/// managed string.
	/// </summary>
	public struct Versioning {
		public static unsafe string MajorVersion {
			get { return new string(Module1.GetStringData((ATL.CStringW*)Module1.GetMajorVersion())); }
		}

		public static unsafe string DisplayVersion {
			get { return new string(Module1.GetStringData((ATL.CStringW*)Module1.GetDisplayVersion())); }
		}

		public static unsafe string BuildStamp {
			get { return new string(Module1.GetStringData((ATL.CStringW*)Module1.GetBuildStamp())); }
		}
	}
}
