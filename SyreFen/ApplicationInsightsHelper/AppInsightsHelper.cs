/*
 * Sends usage telemetry to Application Insights through one static TelemetryClient that the whole
 * process shares. Open must run first. It creates the client, derives a hashed user id, and fills
 * the context properties with OS, culture, screen, hardware and caller-supplied values, so every
 * later item carries them. TrackEvent, TrackMetric, TrackException and TrackPageView forward to
 * that client and return false when it is absent or throws. Close flushes and drops the client,
 * and each step reports through Log, which writes to the Windows Application event log and to two
 * local files.
 */
using System;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Threading;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Text;
using System.Net;
using System.Collections.Generic;
using System.Management;
using System.Diagnostics;
using VB = Microsoft.VisualBasic;
using Forms = System.Windows.Forms;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.Win32;

using SyreFen;

namespace ApplicationInsightsHelper
{
    /// <summary>
    /// Instances have no fields of their own; every member works on the static client, so all
    /// instances share one telemetry session.
    /// </summary>
    public class AppInsightsHelper
    {
        /// <summary>
        /// Null until Open succeeds and null again after Close; each Track method checks it and
        /// returns false when it is null.
        /// </summary>
        static TelemetryClient tc = null;

        public AppInsightsHelper()
        {

        }

        /// <summary>
        /// Finalizing any instance runs Close, which flushes and nulls the shared client, so later
        /// Track calls fail until Open runs again; it also holds the finalizer thread for the
        /// one-second sleep in Close.
        /// </summary>
        ~AppInsightsHelper()
        {
            Close();
        }
        
        /// <summary>
        /// Hashes the UTF-8 bytes of input and writes each byte as two lowercase hex digits, so the
        /// string is twice the digest length; byte 0x0A becomes "0a".
        /// </summary>
        static string GetHash(HashAlgorithm hashAlgorithm, string input)
        {
            byte[] data = hashAlgorithm.ComputeHash(Encoding.UTF8.GetBytes(input));
            var sBuilder = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }
            return sBuilder.ToString();
        }

        /// <summary>
        /// Both log files sit in the same folder under the local application data directory, and
        /// Log appends each message to both in turn.
        /// </summary>
        public static string GetLogPath()
        {
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return Path.Combine(localAppData, "Garrolor", "HAL", "HalAnalytics.log");
        }

        public static string GetUnitTestLogPath()
        {
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return Path.Combine(localAppData, "Garrolor", "HAL", "HalAnalyticsUnitTest.log");
        }

        /// <summary>
        /// Three states let Log read the environment variable once and cache the result; UNSET
        /// means it has not been read yet.
        /// </summary>
        enum TraceStatus
        {
            UNSET = -1,
            DISABLED = 0,
            ENABLED = 1,
        }

        /// <summary>
        /// The cache is static, so changing the environment variable after the first Log call has
        /// no effect for the rest of the process.
        /// </summary>
        static TraceStatus isTraceEnabled = TraceStatus.UNSET;

        /// <summary>
        /// Errors are always written, and informational messages only when tracing was enabled. Any
        /// failure, such as an unwritable file or event log, is swallowed, so Log never throws to
        /// its callers.
        /// </summary>
        private static void Log(string message, bool isError)
        {
            try
            {
                if (isTraceEnabled == TraceStatus.UNSET)
                {
                    string traceEnabledEnvVar = Environment.GetEnvironmentVariable("HAL_ANALYTICS_TRACE");
                    // Only the exact value "1" enables tracing; "true", " 1" or an unset variable
                    // all disable it.
                    if (traceEnabledEnvVar != null && traceEnabledEnvVar == "1")
                    {
                        isTraceEnabled = TraceStatus.ENABLED;
                    }
                    else
                    {
                        isTraceEnabled = TraceStatus.DISABLED;
                    }
                }
                // Informational messages stop here when tracing is off, before the event log or
                // the files are touched.
                if (isError == false && isTraceEnabled == TraceStatus.DISABLED)
                {
                    return;
                }
                using EventLog log = new EventLog("Application");
                log.Source = "Application";
                if (isError)
                {
                    log.WriteEntry(message, EventLogEntryType.Error);
                }
                else
                {
                    log.WriteEntry(message, EventLogEntryType.Information);
                }

                // The prefix goes only into the files; the event-log entry above carries the level
                // as its entry type instead.
                if (isError)
                {
                    message = "Error: " + message;
                }
                else
                {
                    message = "Info: " + message;
                }

                // Opens in append mode and disposes each writer at once, so each message becomes
                // one flushed line in each file.
                using (StreamWriter sw = new StreamWriter(GetLogPath(), true))
                {
                    sw.WriteLine(message);
                }
                using (StreamWriter sw = new StreamWriter(GetUnitTestLogPath(), true))
                {
                    sw.WriteLine(message);
                }
            }
            catch (Exception e)
            {
                // Discards the exception, since Log has nowhere further to report it.
                _ = e.Message;
            }
        }

        /// <summary>
        /// Does its setup only on the first call; while a client exists, later calls log and return
        /// true without applying their new arguments. It returns false only when creating the
        /// client throws. customproperties takes the same "name=value;name=value" form as the Track
        /// methods.
        /// </summary>
        public static bool Open(string key, string version, string build, string servercode, string usertype, string cachedir, string customproperties)
        {
            if (tc == null)
            {
                try
                {
                    // The OR adds TLS 1.2 to the process-wide allowed protocols without removing
                    // the ones already set.
                    ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                    tc = new TelemetryClient();
                    if (tc == null)
                    {
                        Log("Open: Failed to create TelemetryClient", true);
                        return false;
                    }
                }
                catch (Exception e)
                {
                    Log("Open: Failed to create TelemetryClient: " + e.Message, true);
                    return false;
                }
                // The same key goes both to the shared active configuration and to this client.
                TelemetryConfiguration.Active.InstrumentationKey = key;

                // SHA-256, giving a 64-character hex user id.
                var sha256 = SHA256.Create();
                tc.InstrumentationKey = key;
                // User name, machine name and servercode are joined with colons before hashing, so
                // the same user on the same machine against the same server always maps to the
                // same id, and the raw names are not sent.
                tc.Context.User.Id = GetHash(sha256, Environment.UserName + ":" + Environment.MachineName + ":" + servercode);
                tc.Context.User.AccountId = servercode;

                // A fresh GUID per Open, so each Open–Close cycle counts as a separate session.
                tc.Context.Session.Id = Guid.NewGuid().ToString();
                tc.Context.Component.Version = version;

                // Keeps any role instance the SDK configuration already set; usertype only fills
                // the gap.
                if (tc.Context.Cloud.RoleInstance == null)
                {
                    tc.Context.Cloud.RoleInstance = usertype;
                }


                // The OS details come from up to three sources in this order: WMI, then the
                // registry, then Environment.OSVersion as the last resort.
                bool osVersionDetected = false;
                string osVersion = "";
                string osProductName = "";
                string osBuildVersion = "";
                string osReleaseId = "";

                using var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");

                try
                {
                    using var results = searcher.Get();
                    // If several operating-system objects come back, the values of the last one
                    // win.
                    foreach (ManagementObject queryObj in results)
                    {
                        // A null Caption or Version throws here, and the empty catch keeps
                        // whatever was set before it.
                        osVersion = queryObj["Caption"].ToString();
                        osBuildVersion = queryObj["Version"].ToString();
                        osVersion = osVersion + " " + osBuildVersion;
                        osVersionDetected = true;
                    }
                }
                catch { }

                try
                {
                    using RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", false);
                    if (rk != null)
                    {
                        // A missing registry value makes GetValue return null and ToString throw,
                        // so the values not yet read keep their earlier contents; osBuildVersion
                        // may then still hold the WMI Version.
                        osProductName = rk.GetValue("ProductName").ToString();
                        // The registry build string replaces the WMI Version in osBuildVersion,
                        // which is what the OSVersion property receives.
                        osBuildVersion = rk.GetValue("CurrentMajorVersionNumber").ToString() + "." +
                                         rk.GetValue("CurrentMinorVersionNumber").ToString() + "." +
                                         rk.GetValue("CurrentBuildNumber").ToString();
                        osReleaseId = rk.GetValue("ReleaseId").ToString();
                        
                        // The registry only builds the OS description when WMI gave none.
                        if (osVersion.Length == 0)
                        {
                            osVersion = "Microsoft " + osProductName + " " + osBuildVersion;
                        }
                        osVersionDetected = true;
                    }
                }
                catch { }

                // Reached only when neither WMI nor the registry got far enough to set the flag.
                if (osVersionDetected == false)
                {
                    osVersion = Environment.OSVersion.ToString();
                }

                tc.Context.Device.OperatingSystem = osVersion;
                tc.Context.Properties.Add("OSVersion", osBuildVersion);
                tc.Context.Properties.Add("OSProductName", osProductName);
                tc.Context.Properties.Add("OSReleaseId", osReleaseId);

                // Each property group has its own try, so a failure such as a duplicate-key Add
                // drops only that group and leaves the others in place.
                try { tc.Context.Properties.Add("Build", build); } catch { }

                try { tc.Context.Properties.Add("HALBuild", SyreFen.version.LANREFEN_VER_FULL); } catch { }

                try
                {
                    // OSLanguage is the installed UI culture and UserLanguage is the current
                    // thread's formatting culture, so the two can differ; both are sent as English
                    // names.
                    CultureInfo osc = CultureInfo.InstalledUICulture;
                    tc.Context.Properties.Add("OSLanguage", osc.EnglishName);
                    CultureInfo uc = Thread.CurrentThread.CurrentCulture;
                    tc.Context.Properties.Add("UserLanguage", uc.EnglishName);
                }
                catch { }

                try
                {
                    Forms.Screen[] allScreens = Forms.Screen.AllScreens;
                    tc.Context.Properties.Add("ScreenCount", allScreens.Length.ToString());
                    // Keys are numbered from 1 in AllScreens order: two monitors give
                    // ScreenWidth1, ScreenHeight1, ScreenWidth2 and ScreenHeight2.
                    int screenCount = 1;
                    foreach (Forms.Screen s in allScreens)
                    {
                        tc.Context.Properties.Add("ScreenWidth" + screenCount.ToString(), s.Bounds.Width.ToString());
                        tc.Context.Properties.Add("ScreenHeight" + screenCount.ToString(), s.Bounds.Height.ToString());
                        screenCount++;
                    }
                }
                catch { }


                try
                {
                    // A virtual machine is reported as Virtual even if it has a battery. Otherwise
                    // a machine with no system battery counts as Desktop and any other as Laptop.
                    if (IsVirtualPC())
                    {
                        tc.Context.Properties.Add("FormFactor", "Virtual");
                    }
                    else if (Forms.SystemInformation.PowerStatus.BatteryChargeStatus == Forms.BatteryChargeStatus.NoSystemBattery)
                    {
                        tc.Context.Properties.Add("FormFactor", "Desktop");
                    }
                    else
                    {
                        tc.Context.Properties.Add("FormFactor", "Laptop");
                    }
                }
                catch { }

                try
                {
                    VB.Devices.ComputerInfo computerInfo = new VB.Devices.ComputerInfo();
                    // Total physical memory in bytes, sent under the key AvailableMemory.
                    var total = computerInfo.TotalPhysicalMemory;
                    tc.Context.Properties.Add("AvailableMemory", total.ToString());
                }
                catch { }

                try
                {
                    // Added before the WMI query, so the logical processor count stays even if the
                    // query below fails.
                    tc.Context.Properties.Add("ProcessorCount", Environment.ProcessorCount.ToString());
                    using var mos = new ManagementObjectSearcher("select * from Win32_Processor");
                    using var processors = mos.Get();
                    // Only the first processor's name is reported; First throws on an empty
                    // result, which leaves out ProcessorType.
                    var processor = processors.Cast<ManagementObject>().First();
                    tc.Context.Properties.Add("ProcessorType", processor["Name"].ToString());
                }
                catch { }

                try
                {
                    var cores = 0;
                    using var mos = new ManagementObjectSearcher("Select * from Win32_Processor");
                    using var processors = mos.Get();
                    foreach (var item in processors)
                    {
                        // Sums physical cores over all processor sockets, so two 8-core sockets
                        // give 16; a single parse failure drops the whole count.
                        cores += int.Parse(item["NumberOfCores"].ToString());
                    }
                    tc.Context.Properties.Add("ProcessorCoreCount", cores.ToString());
                }
                catch { }

                try
                {
                    tc.Context.Properties.Add("UserType", usertype);
                }
                catch { }

                try
                {
                    // Reads ';'-separated "name=value" pairs and trims spaces, so "Team = A;
                    // Mode=x" gives Team→A and Mode→x. A null string or a repeated name throws
                    // before any pair is added. A name that clashes with a property already added
                    // throws partway, which keeps the earlier pairs and drops the rest.
                    var matches = Regex.Matches(customproperties, @"\s*(.*?)\s*=\s*(.*?)\s*(;|$)").OfType<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
                    foreach (var p in matches) { tc.Context.Properties.Add(p); }
                }
                catch { }

                // Logged at info level, so it appears only with tracing on, and it writes the raw
                // custom properties into the logs.
                Log("AppInsightsHelper.Open: success. CustomProperties=" + customproperties, false);

            }
            else
            {
                Log("AppInsightsHelper.Open - already open", false);
            }
            return true;
        }

        /// <summary>
        /// Works without a prior Open, in which case it only sleeps and logs. After it, tc is null,
        /// Track calls fail, and the next Open builds a new client with a new session id.
        /// </summary>
        public static void Close()
        {
            if (tc != null)
            {
                tc.Flush();
            }
            // Allow time for flushing:
            System.Threading.Thread.Sleep(1000);
            tc = null;
            Log("AppInsightsHelper.Close: success", false);
        }

        /// <summary>
        /// Returns true as soon as any computer-system object's Model contains "VIRTUAL" in any
        /// letter case, such as "Virtual Machine". A null Model throws, and Open's catch then
        /// leaves out FormFactor.
        /// </summary>
        private static bool IsVirtualPC()
        {
            using (ManagementObjectSearcher s = new ManagementObjectSearcher("SELECT * FROM Win32_ComputerSystem"))
            {
                using (ManagementObjectCollection c = s.Get())
                {
                    foreach (ManagementBaseObject o in c)
                    {
                        if (o["Model"].ToString().ToUpperInvariant().Contains("VIRTUAL"))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// properties and metrics use the "name=value;name=value" form. A null, repeated or
        /// unparsable part leaves an empty dictionary for that argument, and the event is still
        /// sent. Returns false only when no client is open or the SDK throws.
        /// </summary>
        public static bool TrackEvent(string eventName, string properties, string metrics)
        {
            Dictionary<string, string> dictionaryProperties;
            try
            {
                dictionaryProperties = Regex.Matches(properties, @"\s*(.*?)\s*=\s*(.*?)\s*(;|$)").OfType<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            }
            catch
            {
                dictionaryProperties = new Dictionary<string, string>();
            }
            Dictionary<string, double> dictionaryMetrics;
            try
            {
                // One value that is not an invariant-culture number, such as "x=1,5", throws and
                // drops every metric, not only that one.
                dictionaryMetrics = Regex.Matches(metrics, @"\s*(.*?)\s*=\s*(.*?)\s*(;|$)").OfType<Match>().ToDictionary(m => m.Groups[1].Value, m => Double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture));
            }
            catch
            {
                dictionaryMetrics = new Dictionary<string, double>();
            }
            try
            {
                if (tc != null)
                {
                    tc.TrackEvent(eventName, dictionaryProperties, dictionaryMetrics);
                }
                else
                {
                    Log("AppInsightsHelper.TrackEvent: tc is null", true);
                    return false;
                }
            }
            catch (Exception e)
            {
                Log("AppInsightsHelper.TrackEvent: " + e.Message, true);
                return false;
            }
            // Logged only when tracing is on, and it records the raw strings, not the parsed
            // dictionaries.
            Log("AppInsightsHelper.TrackEvent: " + eventName + " success. Properties=" + properties + "  Metrics=" + metrics, false);
            return true;
        }

        /// <summary>
        /// Parses properties and falls back on failure the same way TrackEvent does; the metric
        /// value is passed through unchanged.
        /// </summary>
        public static bool TrackMetric(string metricName, double value, string properties)
        {
            Dictionary<string, string> dictionaryProperties;
            try
            {
                dictionaryProperties = Regex.Matches(properties, @"\s*(.*?)\s*=\s*(.*?)\s*(;|$)").OfType<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            }
            catch
            {
                dictionaryProperties = new Dictionary<string, string>();
            }
            try
            {
                if (tc != null)
                {
                    tc.TrackMetric(metricName, value, dictionaryProperties);
                }
                else
                {
                    Log("TrackMetric: tc is null", true);
                    return false;
                }
            }
            catch (Exception e)
            {
                Log("TrackMetric: " + e.Message, true);
                return false;
            }
            // value.ToString() uses the current culture, so the logged number may carry a comma as
            // the decimal separator.
            Log("AppInsightsHelper.TrackMetric: " + metricName + "=" + value.ToString() + " success. Properties=" + properties, false);
            return true;
        }

        public static bool TrackException(Exception exception)
        {
            try
            {
                if (tc != null)
                {
                    // The two nulls leave properties and metrics unset, so the exception is sent
                    // with the client context alone.
                    tc.TrackException(exception, null, null);
                }
                else
                {
                    Log("TrackException: tc is null", true);
                    return false;
                }
            }
            catch (Exception e)
            {
                Log("TrackException: " + e.Message, true);
                return false;
            }
            Log("AppInsightsHelper.TrackException: " + exception.Message + " success", false);
            return true;
        }

        /// <summary>
        /// Returns false when no client is open or the SDK throws; the page name is sent as given.
        /// </summary>
        public static bool TrackPageView(string pageName)
        {
            try
            {
                if (tc != null)
                {
                    tc.TrackPageView(pageName);
                }
                else
                {
                    Log("TrackPageView: tc is null", true);
                    return false;
                }
            }
            catch (Exception e)
            {
                Log("TrackPageView: " + e.Message, true);
                return false;
            }
            Log("AppInsightsHelper.TrackPageView: " + pageName + " success", false);
            return true;
        }
    }
}
