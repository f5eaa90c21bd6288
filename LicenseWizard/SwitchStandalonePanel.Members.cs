/*
 * Runs one USB key search when the panel first loads, and again on each refresh; the selected key
 * is copied into the helper while list events are held off.
 */
using System;

namespace LicenseWizard
{
	public partial class SwitchStandalonePanel
	{
		private void Init()
		{
			m_AllowEvents = false;
			PerformLayout();
		}

		private void LicInstall2OptSwitchStandalone_Load(object sender, EventArgs e)
		{
			if (!m_init)
			{
				m_init = true;
				buttonRefresh_Click(sender, e);
			}
		}

		/// <summary>
		/// Searches the USB keys again and keeps the one now selected.
		/// </summary>
		private void buttonRefresh_Click(object sender, EventArgs e)
		{
			m_AllowEvents = false;
			RefreshList(true);
			UpdateData();
			m_AllowEvents = true;
		}

		private unsafe void UpdateData()
		{
			// A selection that is not a string, or no selection, stores an empty key.
			Module1.SetEntry(&m_pHelper->m_selectedKey, comboBoxServerList.SelectedValue as string ?? "");
		}
	}
}
