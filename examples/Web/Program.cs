/*
 * Points the service URL settings at a given base address, then either sends an activation and a
 * key-file query for one dongle, or asks for the notices for a language and a list of products and
 * prints them.
 */
using System;
using GalroFen.Web;
using Microsoft.Win32;

// GalroFen.Web example:
//   WebExample <serviceBaseUrl> licence <dongleCode> <dongleType> [expiry yyyy-MM-dd]
//   WebExample <serviceBaseUrl> notices <language> <product:version> ...
// The base URL (e.g. http://127.0.0.1:8731/ of stubs/ServiceStandIn) is stored in the settings
// LicenseServiceURL and RevokeServiceURL, which the requests read.
class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 3 || (args[1] != "licence" && args[1] != "notices"))
        {
            Console.Error.WriteLine("usage: WebExample <serviceBaseUrl> licence <dongleCode> <dongleType> [expiry yyyy-MM-dd]\n"
                + "       WebExample <serviceBaseUrl> notices <language> <product:version> ...");
            return 2;
        }
        // A base ending in any number of slashes keeps exactly one, so base/ and base give the
        // same service URLs.
        string baseUrl = args[0].TrimEnd('/') + "/";
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Sample Vendor\CLS"))
        {
            key.SetValue("LicenseServiceURL", baseUrl + "CLSLicensing.asmx");
            key.SetValue("RevokeServiceURL", baseUrl + "CustomerNotifications.asmx");
        }

        try
        {
            if (args[1] == "licence")
            {
                var activation = new WebActivation();
                activation.AddDongleCodeParam(ulong.Parse(args[2]));
                activation.AddDongleCodeTypeParam(int.Parse(args[3]));
                // Send reports a refused request itself, so the key-file query is still sent after
                // a failed activation.
                Send("activation", activation);

                var query = new WebQuery();
                query.AddDongleCodeParam(ulong.Parse(args[2]));
                query.AddDongleCodeTypeParam(int.Parse(args[3]));
                // Without the optional fifth argument the expiry defaults to today.
                query.AddExpiryParam(args.Length > 4 ? DateTime.Parse(args[4]) : DateTime.Today);
                Send("key-file query", query);
            }
            else
            {
                var notifications = new Notificiations();
                notifications.AddLanguageParam(args[2]);
                for (int i = 3; i < args.Length; i++)
                {
                    // Each product argument is split at colons, the first part being the name and
                    // the second the version; an argument with no colon makes product[1] throw.
                    string[] product = args[i].Split(':');
                    notifications.AddProductDetails(product[0], new Version(product[1]), null);
                }
                notifications.SendRequest();
                foreach (Notice notice in notifications.Notices())
                {
                    Console.WriteLine("{0}: {1}", notice.Title, notice.Message);
                }
            }
            return 0;
        }
        catch (WebRequestException e)
        {
            // Notice requests are not wrapped by Send, so their failure ends here with exit code
            // 1.
            Console.WriteLine("failed: " + e.Message);
            return 1;
        }
    }

    static void Send(string what, WebRequestBase request)
    {
        try
        {
            request.SendRequest();
            Console.WriteLine(what + ": accepted");
        }
        catch (WebRequestException e)
        {
            Console.WriteLine(what + ": " + e.Message);
        }
    }
}
