/*
 * Exercises the GalroFen.Web request classes against a ServiceStandIn.Server started on a free
 * port for each test instance. The constructor saves the two service URL values from the current
 * user's registry key and points them at that server. Dispose stops the server and writes the
 * saved values back, deleting any that had been absent. Two probe subclasses expose the protected
 * request node so that the serialized XML can be compared exactly.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using GalroFen.Web;
using Microsoft.Win32;
using Xunit;

public class WebTests : IDisposable
{
    // The settings key of GalroFen.Utilities (ClsConfig.LicenseServiceURL, Registry.RevokeServiceURL).
    const string SettingsKey = @"Software\Sample Vendor\CLS";
    /// <summary>
    /// SetUrls pairs each argument with the name at the same index, so this order fixes the order
    /// of its parameters.
    /// </summary>
    static readonly string[] UrlNames = { "LicenseServiceURL", "RevokeServiceURL" };
    readonly object[] m_saved;
    readonly ServiceStandIn.Server m_server;

    public WebTests()
    {
        m_server = new ServiceStandIn.Server(ServiceStandIn.Server.FreePort(), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "notices.xml"));
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey))
        {
            // The values are read before SetUrls overwrites them. A missing value is kept as null
            // so that Dispose deletes it rather than writing something in its place.
            m_saved = UrlNames.Select(name => key.GetValue(name)).ToArray();
        }
        SetUrls(m_server.BaseUrl + "CLSLicensing.asmx", m_server.BaseUrl + "CustomerNotifications.asmx");
    }

    public void Dispose()
    {
        m_server.Dispose();
        // The server is stopped before the URLs are restored.
        SetUrls(m_saved);
    }

    static void SetUrls(params object[] urls)
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey))
        {
            for (int i = 0; i < UrlNames.Length; i++)
            {
                // A null entry deletes the value, and passing false means no exception when it is
                // already absent. The argument array must have at least as many entries as
                // UrlNames, or the loop throws IndexOutOfRangeException.
                if (urls[i] == null)
                    key.DeleteValue(UrlNames[i], false);
                else
                    key.SetValue(UrlNames[i], urls[i]);
            }
        }
    }

    class NotificationProbe : Notificiations
    {
        /// <summary>
        /// m_xmlRequestNode is reachable only because the probe derives from the request class.
        /// </summary>
        public string Xml { get { return m_xmlRequestNode.OuterXml; } }
    }

    class QueryProbe : WebQuery
    {
        public string Xml { get { return m_xmlRequestNode.OuterXml; } }
    }

    [Fact]
    public void ActivationIsRefusedAndTheRefusalReachesTheCaller()
    {
        var activation = new WebActivation();
        // ulong.MaxValue shows that the refusal message prints the dongle code in full, as
        // 18446744073709551615.
        activation.AddDongleCodeParam(18446744073709551615UL);
        activation.AddDongleCodeTypeParam(2);
        var e = Assert.Throws<WebRequestException>(() => activation.SendRequest());
        Assert.StartsWith("Licence activation refused for dongle 18446744073709551615 (type 2)", e.Message);
    }

    [Fact]
    public void KeyFileQueryIsRefused()
    {
        var query = new WebQuery();
        query.AddDongleCodeParam(1234567);
        query.AddDongleCodeTypeParam(3);
        query.AddExpiryParam(new DateTime(2027, 1, 31));
        var e = Assert.Throws<WebRequestException>(() => query.SendRequest());
        Assert.StartsWith("Key file update refused for dongle 1234567 (type 3)", e.Message);
    }

    [Fact]
    public void NotificationsYieldTheNoticesOfTheRequestedProductsAndVersions()
    {
        var request = new Notificiations();
        request.AddLanguageParam("en");
        // The EdgeCam version has four parts and a null last access. The Radan version has three
        // parts and an empty string.
        request.AddProductDetails("EdgeCam", new Version(2026, 1, 500, 3), null);
        request.AddProductDetails("Radan", new Version(2024, 2, 10), "");
        request.SendRequest();

        Notice[] notices = request.Notices().Cast<Notice>().ToArray();
        // Exactly two notices are expected, in this order, from the notices.xml file given to the
        // server.
        Assert.Equal(new[] { "N-EC-2026-1", "N-ALL-EVENT-1" }, notices.Select(n => n.UniqueID));
        Notice update = notices[0];
        Assert.Equal("EdgeCam 2026.1 update available", update.Title);
        Assert.Equal("Build 620 of EdgeCam 2026.1 fixes toolpath regeneration.", update.Message);
        Assert.Equal("Install it from the downloads page.", update.Data().SelectSingleNode("Details").InnerText);
        Assert.Equal(TimeSpan.FromDays(7), update.DisplayFrequency);
        Assert.Equal(new Version(2026, 1), update.VersionTo);
        // BuildTo is a decimal, hence the m suffix.
        Assert.Equal(619m, update.BuildTo);
        Assert.Equal(GalroFen.Utilities.ClsConfigProduct.Product.EdgeCam, update.Product);
        Assert.Equal(1, update.Type);
        Assert.Equal(new DateTime(2026, 9, 30), notices[1].ExpiryEndDate);
        // A notice with no upper version bound reports Notice.MaxVersion.
        Assert.Equal(Notice.MaxVersion, notices[1].VersionTo);
    }

    [Fact]
    public void RequestXml()
    {
        var notifications = new NotificationProbe();
        notifications.AddLanguageParam("de");
        notifications.AddProductDetails("EdgeCam", new Version(4, 2, 1234, 5), "");
        notifications.AddProductDetails("Radan", new Version(2025, 2, 7), "2026-01-01");
        // The version attribute holds only major.minor and the build attribute holds the third
        // part, so the fourth part, 5, is dropped. lastaccess appears only for a non-empty value,
        // so an empty string leaves it out.
        Assert.Equal("<NotificationRequest><Language>de</Language><Products>"
            + "<Product name=\"EdgeCam\" version=\"4.2\" build=\"1234\" />"
            + "<Product name=\"Radan\" version=\"2025.2\" build=\"7\" lastaccess=\"2026-01-01\" /></Products></NotificationRequest>",
            notifications.Xml);

        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        try
        {
            // The Thai culture uses the Buddhist calendar, so a culture-dependent date format
            // would not give 2024 as the year. The expected 20240305 shows that the expiry is
            // formatted without regard to the current culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("th-TH");
            var query = new QueryProbe();
            query.AddExpiryParam(new DateTime(2024, 3, 5));
            Assert.Equal("<KeyfileUpdate><Expiry>20240305</Expiry></KeyfileUpdate>", query.Xml);
        }
        finally
        {
            // The culture is restored in finally so that later tests on the same thread are
            // unaffected.
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    [Fact]
    public void UnreachableServiceGivesWebRequestException()
    {
        // Nothing listens on a freshly found free port, so the connection fails. The null deletes
        // RevokeServiceURL.
        SetUrls("http://127.0.0.1:" + ServiceStandIn.Server.FreePort() + "/CLSLicensing.asmx", null);
        var activation = new WebActivation();
        activation.AddDongleCodeParam(1);
        var e = Assert.Throws<WebRequestException>(() => activation.SendRequest());
        // The transport failure is wrapped, and the original exception stays available as
        // InnerException.
        Assert.NotNull(e.InnerException);
    }
}
