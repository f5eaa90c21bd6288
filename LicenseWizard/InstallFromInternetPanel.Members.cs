/*
 * Adds the server code field to the manual-install page, shows the chosen key's lock and recovery
 * codes, and copies the entries into the native helper for the install worker.
 */
using System.Drawing;
using LicenseSystem;

namespace LicenseWizard
{
	public partial class InstallFromInternetPanel
	{
		private void Init()
		{
			m_servercode = new servercode();
			m_servercode.Location = new Point(155, 42);
			m_servercode.Size = new Size(226, 20);
			m_servercode.Name = "m_servercode";
			m_servercode.TabIndex = 1;
			Controls.Add(m_servercode);
		}

		/// <summary>
		/// Shows the lock and recovery codes of the chosen key.
		/// </summary>
		unsafe private void RefreshData()
		{
			// A key that is not found clears both boxes.
			UsbKey key = LocalLicenseSystem.FindKey(Module1.GetEntry(&m_pHelper->m_selectedKey));
			textBoxLockCode.Text = key != null ? key.LockCode : "";
			textBoxRecoveryCode.Text = key != null ? key.RecoveryCode : "";
		}

		unsafe public void ParseData()
		{
			Module1.SetEntry(&m_pHelper->m_serverCode, m_servercode.GetServerCode());
			Module1.SetEntry(&m_pHelper->m_lockCode, textBoxLockCode.Text);
			Module1.SetEntry(&m_pHelper->m_recoveryCode, textBoxRecoveryCode.Text);
		}

		public bool IsValidated()
		{
			// Only the length is checked; a valid code clears the error mark.
			bool valid = m_servercode.GetServerCodeInternal().Length == 7;
			errorProvider1.SetError(m_servercode, valid ? "" : "Enter the 7 digit server code.");
			return valid;
		}
	}
}
