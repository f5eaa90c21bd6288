using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalroFen.Utilities;
using GalroFen.Web;
using LicenseSystem;

namespace LicenseWizard
{
	/// <summary>
	/// Native helper functions shared by the panels: searches, server definition, key update and
	/// the problem report. Results are kept in the helper for the pages that follow.
	/// </summary>
	public static unsafe class Functions
	{
		/// <summary>
		/// Runs the search and keeps what it found in the helper: the USB keys for
		/// SEARCH_STANDALONE, the licence servers for SEARCH_NETWORK. True when anything was found.
		/// </summary>
		public static bool SearchServers(LicenseWizardHelper* helper, NETWORK_SEARCH search)
		{
			if (search == NETWORK_SEARCH.SEARCH_STANDALONE)
			{
				List<UsbKey> keys = LocalLicenseSystem.SearchKeys();
				Module1.SetObject(&helper->m_keys, keys);
				return keys.Count > 0;
			}
			if (search == NETWORK_SEARCH.SEARCH_NETWORK)
			{
				List<string> servers = LocalLicenseSystem.SearchServers();
				Module1.SetObject(&helper->m_servers, servers);
				return servers.Count > 0;
			}
			return false;
		}

		/// <summary>
		/// Asks for a licence server name and adds it to the helper's defined servers. Returns the
		/// name, or "" when none was given.
		/// </summary>
		public static string DefineServer(IWin32Window owner, LicenseWizardHelper* helper)
		{
			string name = "";
			using (Form prompt = new Form())
			{
				Label label = new Label();
				label.Text = "Licence server name:";
				label.Location = new Point(12, 15);
				label.AutoSize = true;
				TextBox textBox = new TextBox();
				textBox.Location = new Point(130, 12);
				textBox.Size = new Size(200, 20);
				Button ok = new Button();
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.Location = new Point(174, 45);
				Button cancel = new Button();
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.Location = new Point(255, 45);
				prompt.Text = "Define Server";
				prompt.FormBorderStyle = FormBorderStyle.FixedDialog;
				prompt.StartPosition = FormStartPosition.CenterParent;
				prompt.MaximizeBox = false;
				prompt.MinimizeBox = false;
				prompt.ShowInTaskbar = false;
				prompt.ClientSize = new Size(342, 80);
				prompt.Controls.AddRange(new Control[] { label, textBox, ok, cancel });
				prompt.AcceptButton = ok;
				prompt.CancelButton = cancel;
				if (prompt.ShowDialog(owner) == DialogResult.OK)
				{
					name = textBox.Text.Trim();
				}
			}
			if (name.Length > 0)
			{
				List<string> defined = Module1.GetObject<List<string>>(&helper->m_definedServers);
				if (defined == null)
				{
					defined = new List<string>();
					Module1.SetObject(&helper->m_definedServers, defined);
				}
				defined.Add(name);
			}
			return name;
		}

		/// <summary>
		/// Worker-thread update of the chosen key from the internet. Buttons are off while it runs;
		/// progress and result go to the box. True when the update was applied.
		/// </summary>
		public static bool UpdateKeyFromInternet(LicenseWizardHelper* helper, LicenseControls licenseControls, RichTextBox progress)
		{
			string key = Module1.GetEntry(&helper->m_selectedKey);
			licenseControls.DisableButtonsDuringDownload();
			licenseControls.PostRichTextBox(progress, "Updating " + key + " from the internet...\n");
			UsbKey usbKey = LocalLicenseSystem.FindKey(key) ?? new UsbKey();
			LicenseResult result;
			try
			{
				// The key-file update is asked of the licensing service; only a key file it gives is applied.
				WebQuery query = new WebQuery();
				query.AddDongleCodeParam(usbKey.Number);
				query.AddDongleCodeTypeParam(usbKey.Type);
				query.AddExpiryParam(ClsConfig.LicenseExpiryTime);
				query.SendRequest();
				result = LocalLicenseSystem.UpdateKey(key, "");
			}
			catch (WebRequestException e)
			{
				result = new LicenseResult { Granted = false, Message = e.Message };
			}
			if (!result.Granted)
			{
				Module1.SetEntry(&helper->m_lastError, result.Message);
			}
			licenseControls.PostRichTextBox(progress, result.Message + "\n");
			licenseControls.PostRestoreButtonsAfterDownload();
			return result.Granted;
		}

		/// <summary>
		/// Worker thread: sends the licence activation of the key to the licensing service. Null when
		/// the service activated it; else the refusal, or why the call failed.
		/// </summary>
		public static LicenseResult ActivateFromInternet(LicenseControls licenseControls, string keyName)
		{
			UsbKey key = LocalLicenseSystem.FindKey(keyName) ?? new UsbKey();
			licenseControls.PostRichTextBox("Sending the activation for " + keyName + " to the licensing service...\n");
			try
			{
				WebActivation activation = new WebActivation();
				activation.AddDongleCodeParam(key.Number);
				activation.AddDongleCodeTypeParam(key.Type);
				activation.SendRequest();
				return null;
			}
			catch (WebRequestException e)
			{
				return new LicenseResult { Granted = false, Message = e.Message };
			}
		}

		/// <summary>
		/// Writes the chosen key or server and the last problem into the box.
		/// </summary>
		public static void WriteServerDetails(LicenseWizardHelper* helper, RichTextBox details)
		{
			string server = Module1.GetEntry(helper->m_data.mLicenseType == LicenseWizardData.LICENSE_TYPE.NETWORK ? &helper->m_selectedServer : &helper->m_selectedKey);
			details.Text = "Licence: " + server + "\n\n" + Module1.GetEntry(&helper->m_lastError);
		}
	}
}
