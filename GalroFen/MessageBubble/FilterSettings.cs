/*
 * Holds a shared snapshot of the current local time and the configured message types to ignore,
 * set at type initialization and again on each Reset call.
 */
using System;
using GalroFen.Utilities;

namespace GalroFen.MessageBubble
{
	internal static class FilterSettings
	{
		static FilterSettings()
		{
			Reset();
		}

		public static DateTime TimeNow { get; private set; }
		public static MessageType IgnoreTypes { get; private set; }

		public static Version CurrentVersion
		{
			get { return new Version(Versioning.MajorVersion); }
		}

		public static void Reset()
		{
			// Reading TimeNow later returns this instant, not the clock.
			TimeNow = DateTime.Now;

			IgnoreTypes = (MessageType)ClsConfig.IgnoreMessageTypes;
		}

	}

	public class Expiry<T>
	{
		public Expiry(T start, T end)
		{
			Start = start;
			End = end;
		}

		public T Start;
		public T End;

	}
}
