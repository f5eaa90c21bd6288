/*
 * Drives the wizard's standalone pages against a ServiceStandIn.Server on a free port, with a
 * settings file that lists one USB key. The constructor saves the LicenseServiceURL registry value
 * and points it at the server before it creates the native helper, the profile manager and the
 * form, then opens the standalone page. Dispose undoes each of these steps and deletes the URL
 * value if none was saved. Results arrive after the click returns, so the tests poll with WaitFor.
 * Private fields such as the error providers are read by reflection through Field.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace LicenseWizard.Tests
{
	/// <summary>
	/// The standalone pages as the wizard joins them, with the licensing service stand-in
	/// in-process. Needs an X display (Xvfb).
	/// </summary>
	public unsafe class StandalonePagesTests : IDisposable
	{
		private const string SettingsKey = @"Software\Sample Vendor\CLS";
		private readonly object m_savedUrl;
		private readonly ServiceStandIn.Server m_service;
		private readonly string m_settings = Path.Combine(Path.GetTempPath(), "wizard-standalone-" + Guid.NewGuid().ToString("N") + ".settings");
		private readonly LicenseWizardHelper* m_helper;
		private readonly CLicenseProfile* m_profile;
		private readonly LicenseWizardForm m_form;

		public StandalonePagesTests()
		{
			m_service = new ServiceStandIn.Server(ServiceStandIn.Server.FreePort(), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "notices.xml"));
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey))
			{
				m_savedUrl = key.GetValue("LicenseServiceURL");
			}
			SetServiceUrl(m_service.BaseUrl + "CLSLicensing.asmx");
			// The pages later show this key's values back: USB key 42, lock code LC-1, recovery
			// code RC-1, and dongle 4242 of type 2 in the refusal messages.
			File.WriteAllText(m_settings, "key=USB key 42|LC-1|RC-1|4242|2\n");
			Environment.SetEnvironmentVariable("LICENSESYSTEM_SETTINGS", m_settings);
			m_helper = Module1.CreateHelper();
			m_profile = Module1.CreateProfileManager();
			m_form = new LicenseWizardForm(m_helper, new LicenseWizardHelperManaged(m_helper), m_profile, (ClsProduct)3);
			m_form.Show();
			// Pumps the messages raised by showing the form before the first panel button is
			// clicked.
			Application.DoEvents();
			ClickPanel("buttonStandalone");
		}

		public void Dispose()
		{
			m_form.Dispose();
			Module1.ReleaseProfileManager(m_profile);
			Module1.ReleaseHelper(m_helper);
			m_service.Dispose();
			SetServiceUrl(m_savedUrl);
			File.Delete(m_settings);
		}

		private static void SetServiceUrl(object url)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey))
			{
				// Null means the value did not exist before the test, so it is deleted instead of
				// written.
				if (url == null)
					key.DeleteValue("LicenseServiceURL", false);
				else
					key.SetValue("LicenseServiceURL", url);
			}
		}

		private Button Button(int number) => (Button)m_form.Controls["button" + number];

		private Control Panel => m_form.Controls["panelDataRight"].Controls.Cast<Control>().Single();

		/// <summary>
		/// Reads the form's shared text box, where refusals and progress are reported.
		/// </summary>
		private string Text => m_form.Controls["richTextBox1"].Text;

		private NumericTextBox ServerCode => (NumericTextBox)Panel.Controls["m_servercode"];

		private void Click(Button button)
		{
			button.PerformClick();
			Application.DoEvents();
		}

		private void ClickPanel(string name) => Click((Button)Panel.Controls[name]);

		private static void WaitFor(Func<bool> done)
		{
			// Polls at most 200 times with 50 ms sleeps, about 10 seconds, then returns whether or
			// not the condition holds, leaving the assert that follows to fail if it does not.
			for (int i = 0; i < 200 && !done(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
			// A final pump handles messages posted after the last check.
			Application.DoEvents();
		}

		/// <summary>
		/// GetField returns null for an unknown name, and GetValue then throws
		/// NullReferenceException. T must match the type of the field.
		/// </summary>
		private static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

		[Fact]
		public void KeyListRefreshesAndActivateEndsOnTheFixPage()
		{
			ComboBox keys = (ComboBox)Panel.Controls["comboBoxServerList"];
			Assert.Equal("USB key 42", keys.Text);
			File.AppendAllText(m_settings, "key=USB key 43|LC-2|RC-2|4343|2\n");
			// After the appended line, the refresh is expected to list two keys.
			ClickPanel("buttonRefresh");
			Assert.Equal(2, keys.Items.Count);
			Click(Button(3));
			Assert.IsType<FixProblemPanel>(Panel);
			Assert.Contains("Licence refused by USB key 42", Text);
			string details = Panel.Controls["richServerDetails"].Text;
			Assert.Contains("Licence: USB key 42", details);
			Assert.Contains("Licence refused by USB key 42", details);
		}

		[Fact]
		public void InstallValidatesTheCodeThenSendsTheActivation()
		{
			Click(Button(4));
			Assert.IsType<InstallStandalonePanel>(Panel);
			Assert.Equal("USB key 42", Panel.Controls["textSelectedKey"].Text);
			Assert.Equal("LC-1", Panel.Controls["textBoxLockCode"].Text);
			// Five digits are rejected: the error provider holds a message and no install starts.
			ServerCode.Controls[0].Text = "12345";
			Click(Button(3));
			ErrorProvider errors = Field<ErrorProvider>(Field<LicenseControls>(m_form, "m_LicenseControls"), "m_errorProvider");
			Assert.NotEqual("", errors.GetError(ServerCode));
			Assert.DoesNotContain("Installing", Text);

			// The hyphenated 123-4567 is accepted, and the error is cleared.
			ServerCode.SetServerCode("123-4567");
			Click(Button(3));
			WaitFor(() => Text.Contains("refused"));
			Assert.Equal("", errors.GetError(ServerCode));
			Assert.Contains("Licence activation refused for dongle 4242 (type 2)", Text);
			// The buttons are checked only after a second wait, once they are enabled again after
			// the refusal.
			WaitFor(() => Button(3).Enabled);
			Assert.True(Button(5).Visible && Button(4).Enabled && Button(3).Enabled);
			Assert.False(((TextBox)ServerCode.Controls[0]).ReadOnly);
		}

		[Fact]
		public void ManualAndFileInstallsAreRefusedLocally()
		{
			Click(Button(4));
			// The second click moves on from the install page to the internet install page.
			Click(Button(4));
			Assert.IsType<InstallFromInternetPanel>(Panel);
			Assert.Equal("LC-1", Panel.Controls["textBoxLockCode"].Text);
			Assert.Equal("RC-1", Panel.Controls["textBoxRecoveryCode"].Text);
			Click(Button(3));
			// This page reports through its own provider, errorProvider1.
			Assert.NotEqual("", Field<ErrorProvider>(Panel, "errorProvider1").GetError(ServerCode));
			ServerCode.SetServerCode("7654321");
			Click(Button(3));
			WaitFor(() => Text.Contains("refused"));
			Assert.Contains("the licence for server code 7654321 was not installed", Text);
			// The refusal names the server code and contains no activation message.
			Assert.DoesNotContain("activation", Text);

			WaitFor(() => Button(4).Enabled);
			Click(Button(4));
			Assert.IsType<InstallFromFilePanel>(Panel);
			// Only the file name, site.lic, is expected in the refusal, not the full path.
			Panel.Controls["textBoxLicenseFile"].Text = "/tmp/site.lic";
			Click(Button(3));
			WaitFor(() => Text.Contains("refused"));
			Assert.Contains("the licence file site.lic was not installed", Text);
		}

		[Fact]
		public void UpdateAsksTheServiceForTheKeyFile()
		{
			Click(Button(3));
			Click(Button(4));
			Assert.IsType<UpdateFromInternetPanel>(Panel);
			Click(Button(3));
			Control progress = Panel.Controls["richUpdateProgress"];
			WaitFor(() => progress.Text.Contains("refused"));
			Assert.Contains("Updating USB key 42 from the internet", progress.Text);
			Assert.Contains("Key file update refused for dongle 4242 (type 2)", progress.Text);
			// After the refusal, button3 carries the tag UPDATE.
			Assert.Equal("UPDATE", Button(3).Tag.ToString());
		}

		[Fact]
		public void CloseDuringADownloadWaitsForTheWorker()
		{
			// Port 0 gets a free port. The listener is started but never accepts or answers, so
			// the request stays waiting for a reply.
			TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
			silent.Start();
			SetServiceUrl("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/CLSLicensing.asmx");
			Click(Button(4));
			ServerCode.SetServerCode("1234567");
			Click(Button(3));
			WaitFor(() => Text.Contains("Sending"));
			// The worker is now waiting for the reply (WaitSleepJoin).
			Thread.Sleep(1000);
			// While the request waits, button3 to button5 are hidden and only button2 stays
			// usable.
			Assert.False(Button(3).Visible || Button(4).Visible || Button(5).Visible);
			Assert.True(Button(2).Enabled);
			// Clicking button2 mid-request disables it but keeps the form open. Once the listener
			// stops, the request ends and the form is expected to dispose itself.
			Click(Button(2));
			Assert.False(m_form.IsDisposed);
			Assert.False(Button(2).Enabled);
			silent.Stop();
			WaitFor(() => m_form.IsDisposed);
			Assert.True(m_form.IsDisposed);
		}

		[Fact]
		public void ServerCodeEntry_TakesDigitsBackspacePasteAndCopy()
		{
			// The servercode control is created alone, outside any form, and its first child is
			// the inner TextBox.
			NumericTextBox box = new servercode();
			TextBox text = (TextBox)box.Controls[0];
			// OnKeyPress is protected, so reflection raises it. Handled set to true means the
			// character was rejected.
			MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
			Func<char, bool> handled = c =>
			{
				KeyPressEventArgs e = new KeyPressEventArgs(c);
				onKeyPress.Invoke(text, new object[] { e });
				return e.Handled;
			};
			Assert.False(handled('7'));
			Assert.False(handled('\b'));
			Assert.True(handled('a'));
			// Text that contains a letter is expected to leave the box empty.
			text.Text = "12a";
			Assert.Equal("", text.Text);

			Clipboard.SetText("123-4567");
			// Char 22 is Ctrl+V, and pasting 123-4567 drops the hyphen. The final assert shows
			// that neither the five-digit paste nor the paste while read-only changes the code.
			handled((char)22);
			Assert.Equal("1234567", box.GetServerCode());
			Clipboard.SetText("98765");
			handled((char)22);
			box.ReadOnly(true);
			Clipboard.SetText("7654321");
			handled((char)22);
			Assert.Equal("1234567", box.GetServerCode());
			// Char 3 is Ctrl+C and copies the code without its hyphen.
			handled((char)3);
			Assert.Equal("1234567", Clipboard.GetText());
		}
	}
}
