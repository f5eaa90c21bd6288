/*
 * Prints static values of the utilities library, one per line, then checks the effect of
 * ClsTraceManaged.AlwaysLog by reading the trace key straight from the registry before and after.
 */
using System;
using GalroFen.Utilities;

// Prints the version strings, the product number and the settings GalroFen.Utilities reads,
// then turns AlwaysLog on and shows the trace settings before and after.
class Program {
	static void Main() {
		Console.WriteLine("MajorVersion:           " + Versioning.MajorVersion);
		Console.WriteLine("DisplayVersion:         " + Versioning.DisplayVersion);
		Console.WriteLine("BuildStamp:             " + Versioning.BuildStamp);
		// ProductNumber is an enum, so the cast prints its number rather than its name.
		Console.WriteLine("ProductNumber:          " + (int)ClsConfig.ProductNumber);
		Console.WriteLine("ProductVersion:         " + ClsConfig.ProductVersion);
		Console.WriteLine("LicenseServiceURL:      " + ClsConfig.LicenseServiceURL);
		Console.WriteLine("RevokeServiceURL:       " + Registry.RevokeServiceURL);
		Console.WriteLine("LicenseFolder:          " + FileLocation.LicenseFolder);
		Console.WriteLine("GracePeriod:            " + ClsConfig.GracePeriod);
		Console.WriteLine("LicenseExpiryTime:      " + ClsConfig.LicenseExpiryTime);
		Console.WriteLine("LastMessageDisplayTime: " + ClsConfig.LastMessageDisplayTime);
		Console.WriteLine("IgnoreMessageTypes:     " + ClsConfig.IgnoreMessageTypes);
		Console.WriteLine("Radan installed:        " + ClsConfigProduct.ProductFlagsContain((int)ClsConfigProduct.Product.Radan));
		Console.WriteLine("Trace before:           " + TraceSettings());
		// The using block disposes the trace object right after the call, before the settings are
		// read again.
		using (ClsTraceManaged trace = new ClsTraceManaged()) {
			trace.AlwaysLog();
		}
		Console.WriteLine("Trace after AlwaysLog:  " + TraceSettings());
	}

	static string TraceSettings() {
		using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Sample Vendor\CLS\Trace")) {
			// A missing key shows as (not set); a missing value prints as empty, since
			// concatenating null adds nothing.
			return key == null ? "(not set)" : "LoggingMask=" + key.GetValue("LoggingMask") + " AlwaysLog=" + key.GetValue("AlwaysLog");
		}
	}
}
