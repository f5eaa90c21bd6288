/*
 * Tests the static AppInsightsHelper session. Open takes a key, version, build, account, user type
 * and a "name=value; …" property string. Track calls return true only while a session is open.
 * Each test puts a RecordingChannel on TelemetryConfiguration.Active, so sent items are captured
 * in memory. Session always calls Close in a finally block, so a failing call does not leave the
 * session open for the next test. Assertions then read the captured items' context, properties and
 * metrics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ApplicationInsightsHelper;
using Microsoft.ApplicationInsights.Channel;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;
using Xunit;

namespace SyreFen.Tests
{
    public class AppInsightsHelperTests
    {
        /// <summary>
        /// Keeps every item passed to Send. Flush and Dispose do nothing, so the list is still
        /// readable after Close.
        /// </summary>
        class RecordingChannel : ITelemetryChannel
        {
            public readonly List<ITelemetry> Items = new List<ITelemetry>();
            public bool? DeveloperMode { get; set; }
            public string EndpointAddress { get; set; }
            public void Send(ITelemetry item) { Items.Add(item); }
            public void Flush() { }
            public void Dispose() { }
        }

        // Opens a session sending to a channel of the test's own, runs the calls, closes.
        static List<ITelemetry> Session(Action track)
        {
            RecordingChannel channel = new RecordingChannel();
            TelemetryConfiguration.Active.TelemetryChannel = channel;
            // The property string mixes spacing on purpose. The test at 219 expects "Lab" and
            // "10", so names and values must come out trimmed.
            Assert.True(AppInsightsHelper.Open("key-1", "2.3", "1234", "5551234", "Student", null, "Site = Lab; Seats=10"));
            try
            {
                track();
            }
            finally
            {
                AppInsightsHelper.Close();
            }
            // Returned after Close, so it holds everything sent during the session.
            return channel.Items;
        }

        [Fact]
        public void OpenSetsTheSessionContextAndCloseEndsIt()
        {
            ITelemetry item = Session(() => Assert.True(AppInsightsHelper.TrackPageView("Type"))).Single();
            // Expected user id is the lowercase hex SHA-256 of the UTF-8 text
            // "user:machine:account", which is 64 characters.
            string hash = string.Concat(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(Environment.UserName + ":" + Environment.MachineName + ":5551234")).Select(b => b.ToString("x2")));
            Assert.Equal("key-1", item.Context.InstrumentationKey);
            Assert.Equal(hash, item.Context.User.Id);
            Assert.Equal("5551234", item.Context.User.AccountId);
            Assert.True(Guid.TryParse(item.Context.Session.Id, out _));
            Assert.Equal("2.3", item.Context.Component.Version);
            Assert.Equal("Student", item.Context.Cloud.RoleInstance);
            Assert.False(string.IsNullOrEmpty(item.Context.Device.OperatingSystem));
            IDictionary<string, string> p = ((ISupportProperties)item).Properties;
            // Build and UserType come from the Open arguments. Site and Seats come from the
            // property string.
            Assert.Equal(new[] { "1234", "1.1.3.0", "Student", "Lab", "10" }, new[] { p["Build"], p["HALBuild"], p["UserType"], p["Site"], p["Seats"] });
            // Session has already closed, so tracking now fails.
            Assert.False(AppInsightsHelper.TrackPageView("Type"));
        }

        [Fact]
        public void TrackEventSendsPropertiesAndMetrics()
        {
            // Metric values are parsed to doubles: "1.5" gives 1.5 and "3" gives 3. Pairs are
            // split on ";" with or without a following space.
            EventTelemetry item = (EventTelemetry)Session(() => Assert.True(AppInsightsHelper.TrackEvent("Started", "Page=Type; Mode=Net", "Seconds=1.5;Steps=3"))).Single();
            Assert.Equal("Started", item.Name);
            Assert.Equal("Type", item.Properties["Page"]);
            Assert.Equal("Net", item.Properties["Mode"]);
            Assert.Equal(1.5, item.Metrics["Seconds"]);
            Assert.Equal(3, item.Metrics["Steps"]);
        }

        [Fact]
        public void TrackMetricSendsTheValue()
        {
            MetricTelemetry item = (MetricTelemetry)Session(() => Assert.True(AppInsightsHelper.TrackMetric("Seconds", 2.25, "Server=srv1"))).Single();
            Assert.Equal("Seconds", item.Name);
            // A single tracked metric value is read back from Sum.
            Assert.Equal(2.25, item.Sum);
            Assert.Equal("srv1", item.Properties["Server"]);
        }

        [Fact]
        public void TrackExceptionSendsTheException()
        {
            InvalidOperationException error = new InvalidOperationException("refused");
            ExceptionTelemetry item = (ExceptionTelemetry)Session(() => Assert.True(AppInsightsHelper.TrackException(error))).Single();
            // Same checks for the identical exception object, not a copy or wrapper.
            Assert.Same(error, item.Exception);
        }

        [Fact]
        public void TrackPageViewSendsThePage()
        {
            PageViewTelemetry item = (PageViewTelemetry)Session(() => Assert.True(AppInsightsHelper.TrackPageView("ServerCode"))).Single();
            Assert.Equal("ServerCode", item.Name);
        }

        [Fact]
        public void TrackCallsBeforeOpenReturnFalse()
        {
            // No session was opened in this test, so every track call returns false without
            // sending.
            Assert.False(AppInsightsHelper.TrackEvent("e", "a=1", "m=1"));
            Assert.False(AppInsightsHelper.TrackMetric("m", 1, "a=1"));
            Assert.False(AppInsightsHelper.TrackException(new Exception("x")));
            Assert.False(AppInsightsHelper.TrackPageView("p"));
        }
    }
}
