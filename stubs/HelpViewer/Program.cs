// Stand-in for the HTML help viewer that the wizard's title-bar Help button opens.
// It only records how it was called: one line per start (the help file and topic it was given),
// appended to HelpViewer.calls.log beside this program, then it exits.
using System;
using System.IO;

internal static class Program
{
	private static int Main(string[] args)
	{
		string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HelpViewer.calls.log");
		File.AppendAllText(log, "HelpViewer " + string.Join(" ", args) + Environment.NewLine);
		return 0;
	}
}
