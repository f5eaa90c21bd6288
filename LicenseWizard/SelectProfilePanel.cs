using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LicenseSystem;

namespace LicenseWizard
{
	/// <summary>
	/// The profile page of the network path: the profiles of the chosen licence server.
	/// </summary>
	public class SelectProfilePanel : LicenseWizardPanel
	{
		private Label labelProfiles;
		private ListBox listProfiles;
		private unsafe LicenseWizardHelper* m_pHelper;
		private LicenseWizardHelperManaged m_pHelperManaged;
		private unsafe CLicenseProfile* m_pProfileManager;
		private ClsProduct m_product;

		public unsafe SelectProfilePanel(LicenseWizardHelper* helper, LicenseWizardHelperManaged helperManaged, CLicenseProfile* profileManager, ClsProduct product)
		{
			m_pHelper = helper;
			m_pHelperManaged = helperManaged;
			m_pProfileManager = profileManager;
			m_product = product;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			labelProfiles = new Label();
			listProfiles = new ListBox();
			SuspendLayout();
			labelProfiles.AutoSize = true;
			labelProfiles.Location = new Point(3, 4);
			labelProfiles.Name = "labelProfiles";
			labelProfiles.Text = "Profiles";
			listProfiles.Location = new Point(3, 21);
			listProfiles.Name = "listProfiles";
			listProfiles.Size = new Size(394, 204);
			listProfiles.TabIndex = 1;
			listProfiles.SelectedIndexChanged += listProfiles_SelectedIndexChanged;
			AutoScaleDimensions = new SizeF(96f, 96f);
			AutoScaleMode = AutoScaleMode.Dpi;
			Controls.Add(listProfiles);
			Controls.Add(labelProfiles);
			Name = "SelectProfilePanel";
			Size = new Size(400, 239);
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// The server chosen on the server page becomes the profile manager's server; its profiles
		/// are listed with the profile chosen before (else the first) selected.
		/// </summary>
		public override unsafe void OnShowPanel()
		{
			string server = Module1.GetEntry(&m_pHelper->m_selectedServer);
			string profile = Module1.GetEntry(&m_pProfileManager->m_profile);
			if (server != Module1.GetEntry(&m_pProfileManager->m_server))
			{
				Module1.SetEntry(&m_pProfileManager->m_server, server);
				profile = "";
			}
			List<string> profiles = LocalLicenseSystem.Profiles(server);
			labelProfiles.Text = (profiles.Count > 0 ? "Profiles on " : "No profiles on ") + server;
			listProfiles.Items.Clear();
			listProfiles.Items.AddRange(profiles.ToArray());
			listProfiles.SelectedIndex = Math.Max(profiles.IndexOf(profile), profiles.Count > 0 ? 0 : -1);
			SetProfile(listProfiles.SelectedItem as string ?? "");
		}

		private void listProfiles_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Clearing the list passes no selection, which is not a choice.
			if (listProfiles.SelectedIndex >= 0)
			{
				SetProfile((string)listProfiles.SelectedItem);
			}
		}

		/// <summary>
		/// Another profile (or server) starts from none of its licences chosen on the configure page.
		/// </summary>
		private unsafe void SetProfile(string profile)
		{
			if (profile != Module1.GetEntry(&m_pProfileManager->m_profile) || profile.Length == 0)
			{
				Module1.SetEntry(&m_pProfileManager->m_profile, profile);
				Module1.SetObject(&m_pProfileManager->m_licenses, null);
			}
		}
	}
}
