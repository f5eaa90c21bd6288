// Stand-in for the licence manager program that the wizard's "License Manager" menu starts.
// It only records how it was called: one line per start, appended to LicenseManager.calls.log
// beside this program, then it exits.
using System;
using System.IO;

internal static class Program
{
	private static int Main(string[] args)
	{
		string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LicenseManager.calls.log");
		File.AppendAllText(log, "LicenseManager " + string.Join(" ", args) + Environment.NewLine);
		return 0;
	}
}
