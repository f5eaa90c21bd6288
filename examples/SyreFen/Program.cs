/*
 * Opens the telemetry helper from six command-line arguments, sends one sample event, metric,
 * exception and page view, prints what each call returns, then closes it.
 */
using System;
using ApplicationInsightsHelper;

namespace SyreFenExample
{
    class Program
    {
        // Usage: SyreFen.Example.exe key version build servercode usertype "name=value;name=value"
        static int Main(string[] args)
        {
            if (args.Length < 6)
            {
                Console.WriteLine("usage: SyreFen.Example.exe key version build servercode usertype customproperties");
                return 2;
            }
            // The sixth argument is the custom properties string; it follows a null in the sixth
            // parameter slot.
            Console.WriteLine("Open: " + AppInsightsHelper.Open(args[0], args[1], args[2], args[3], args[4], null, args[5]));
            // Properties and measurements go as semicolon-separated name=value strings; the
            // usertype argument fills the Mode property.
            Console.WriteLine("TrackEvent: " + AppInsightsHelper.TrackEvent("LicenseWizardStarted", "Page=Type;Mode=" + args[4], "Seconds=1.5;Steps=3"));
            Console.WriteLine("TrackMetric: " + AppInsightsHelper.TrackMetric("ActivationSeconds", 2.25, "Server=" + args[3]));
            Console.WriteLine("TrackException: " + AppInsightsHelper.TrackException(new InvalidOperationException("Licence refused by the server")));
            Console.WriteLine("TrackPageView: " + AppInsightsHelper.TrackPageView("ServerCodePage"));
            AppInsightsHelper.Close();
            Console.WriteLine("Closed");
            return 0;
        }
    }
}
