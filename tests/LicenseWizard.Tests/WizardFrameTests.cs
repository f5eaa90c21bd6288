/*
 * Tests drive the wizard form through clicks and check which page, button tags and program
 * launches result. Each test writes its own temporary settings file and points
 * LICENSESYSTEM_SETTINGS at it before creating the native helper and profile manager. Every click
 * is followed by Application.DoEvents so the form handles it before the test reads state. The
 * current page is the single child of panelDataRight. Launches of outside programs are checked
 * through call logs in the test binary directory. Parallel runs are switched off because the tests
 * share the environment variable, Module1.ExitCode and Application.OpenForms.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LicenseWizard;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LicenseWizard.Tests
{
	/// <summary>
	/// The wizard as Program.Main builds it: start page, menu and help, closing, and the page frame.
	/// Needs an X display (Xvfb).
	/// </summary>
	public unsafe class WizardFrameTests : IDisposable
	{
		/// <summary>
		/// These are native pointers, which is why the class is unsafe. They are created in the
		/// constructor and released in Dispose after the form that uses them.
		/// </summary>
		private readonly LicenseWizardHelper* m_helper;
		private readonly CLicenseProfile* m_profile;
		private readonly LicenseWizardForm m_form;
		private readonly string m_dir = AppDomain.CurrentDomain.BaseDirectory;

		public WizardFrameTests()
		{
			// A GUID in the file name gives each test instance its own settings file.
			string settings = Path.Combine(Path.GetTempPath(), "wizard-frame-" + Guid.NewGuid().ToString("N") + ".settings");
			File.WriteAllText(settings, "key=USB key 42|LC-1|RC-1\nserver=127.0.0.1\nprofile=127.0.0.1|Default\n");
			Environment.SetEnvironmentVariable("LICENSESYSTEM_SETTINGS", settings);
			m_helper = Module1.CreateHelper();
			m_profile = Module1.CreateProfileManager();
			m_form = new LicenseWizardForm(m_helper, new LicenseWizardHelperManaged(m_helper), m_profile, (ClsProduct)3);
			m_form.Show();
			// Lets the messages queued by Show run before any test reads the form's controls.
			Application.DoEvents();
		}

		public void Dispose()
		{
			m_form.Dispose();
			Module1.ReleaseProfileManager(m_profile);
			Module1.ReleaseHelper(m_helper);
		}

		/// <summary>
		/// Finds a wizard button by name, for example Button(2) is "button2".
		/// </summary>
		private Button Button(int number) => (Button)m_form.Controls["button" + number];

		/// <summary>
		/// Single throws if the panel holds no page or more than one, so a page change that leaves
		/// the old page in place fails here.
		/// </summary>
		private Control Panel => m_form.Controls["panelDataRight"].Controls.Cast<Control>().Single();

		/// <summary>
		/// Lists the tags of buttons 5, 4, 3 and 2 in that order, with "-" for a hidden button.
		/// "-,-,-,CANCEL" means only button2 is visible.
		/// </summary>
		private string Tags => string.Join(",", new[] { 5, 4, 3, 2 }.Select(n => Button(n).Visible ? Button(n).Tag.ToString() : "-"));

		private void Click(Button button)
		{
			button.PerformClick();
			Application.DoEvents();
		}

		private void ClickPanel(string name)
		{
			((Button)Panel.Controls[name]).PerformClick();
			Application.DoEvents();
		}

		private static string WaitForLine(string log)
		{
			// Polls up to 100 times, 100 ms apart (about 10 s), until the log exists and is not
			// empty. If it never appears, ReadAllText throws.
			for (int i = 0; i < 100 && !(File.Exists(log) && new FileInfo(log).Length > 0); i++)
			{
				Thread.Sleep(100);
			}
			return File.ReadAllText(log);
		}

		[Fact]
		public void OpensOnConnectionTypePage()
		{
			Assert.IsType<StandaloneNetworkPanel>(Panel);
			Assert.True(((RadioButton)m_form.Controls["wizardStep1"]).Checked);
			Assert.Equal("-,-,-,CANCEL", Tags);
			Assert.Equal("Cancel", Button(2).Text);
		}

		[Fact]
		public void AboutShowsVersionStrings()
		{
			string text = null;
			// The About box is modal, so PerformClick below does not return until it closes. This
			// WinForms timer ticks inside the dialog's message loop, reads its label and closes
			// it.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
			timer.Tick += (sender, e) =>
			{
				Form about = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "About License Wizard");
				if (about != null)
				{
					timer.Stop();
					text = about.Controls.OfType<Label>().Single().Text;
					about.Close();
				}
			};
			timer.Start();
			m_form.Controls["buttonMenu"].ContextMenuStrip.Items["aboutToolStripMenuItem"].PerformClick();
			// text stays null if the timer never found the dialog, and then Contains fails.
			Assert.Contains("Version " + GalroFen.Utilities.Versioning.DisplayVersion, text);
			Assert.Contains("Build " + GalroFen.Utilities.Versioning.BuildStamp, text);
		}

		[Fact]
		public void LicenseManagerAndHelpReachTheirPrograms()
		{
			string manager = Path.Combine(m_dir, "LicenseManager.calls.log");
			string help = Path.Combine(m_dir, "HelpViewer.calls.log");
			// Removes logs from earlier runs so WaitForLine cannot pass on an old line.
			File.Delete(manager);
			File.Delete(help);
			m_form.Controls["buttonMenu"].ContextMenuStrip.Items["licenseManagerToolStripMenuItem"].PerformClick();
			ClickPanel("buttonStandalone");
			CancelEventArgs helpArgs = new CancelEventArgs();
			// OnHelpButtonClicked is protected, so reflection raises the title-bar help action
			// while the standalone page is showing.
			typeof(Form).GetMethod("OnHelpButtonClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m_form, new object[] { helpArgs });
			Assert.StartsWith("LicenseManager", WaitForLine(manager));
			Assert.Contains("LicenseWizard.chm::/switch_standalone_key.htm", WaitForLine(help));
			// The form sets Cancel after handling help itself.
			Assert.True(helpArgs.Cancel);
		}

		[Fact]
		public void CancelMarksTheRunCancelledAndCloseDoesNot()
		{
			// Cancel on the start page disposes the form and sets exit code 1.
			Click(Button(2));
			Assert.True(m_form.IsDisposed);
			Assert.Equal(1, Module1.ExitCode);
			// The first form is disposed, so a new one is built on the same handles. It is then
			// moved to the page whose button2 is tagged CLOSE.
			LicenseWizardForm second = new LicenseWizardForm(m_helper, new LicenseWizardHelperManaged(m_helper), m_profile, (ClsProduct)3);
			second.Show();
			((Button)second.Controls["panelDataRight"].Controls[0].Controls["buttonStandalone"]).PerformClick();
			((Button)second.Controls["button3"]).PerformClick();
			Assert.Equal("CLOSE", second.Controls["button2"].Tag.ToString());
			((Button)second.Controls["button2"]).PerformClick();
			Assert.True(second.IsDisposed);
			Assert.Equal(0, Module1.ExitCode);
		}

		[Fact]
		public void SetPage_KeepsHistoryAndTagsEachPage()
		{
			ClickPanel("buttonStandalone");
			Assert.IsType<SwitchStandalonePanel>(Panel);
			Assert.Equal("BACK,INSTALL,ACTIVATE,CANCEL", Tags);
			// Back on the standalone page returns to the start page.
			Click(Button(5));
			Assert.IsType<StandaloneNetworkPanel>(Panel);

			ClickPanel("buttonNetwork");
			Assert.Equal("BACK,-,NEXT,CANCEL", Tags);
			// NEXT stays disabled on the server page until a search has run.
			Assert.False(Button(3).Enabled);
			ClickPanel("buttonSearch");
			Assert.True(Button(3).Enabled);
			Click(Button(3));
			Assert.IsType<SelectProfilePanel>(Panel);
			Assert.Equal("BACK,CONFIGURE,ACTIVATE,CANCEL", Tags);
			Click(Button(4));
			Assert.IsType<ConfigNetLicsPanel>(Panel);
			Assert.Equal("BACK,-,SAVE,CANCEL", Tags);
			// The configure page is taken out of the history: Back returns to the profiles, then to the servers.
			Click(Button(5));
			Assert.IsType<SelectProfilePanel>(Panel);
			Click(Button(5));
			Assert.IsType<ConnectToServerPanel>(Panel);
		}
	}
}
