/*
 * Lists the network licence servers, whether found by search or defined by name, in a grid that is
 * rebuilt from the helper after each search or definition.
 */
namespace LicenseWizard
{
    using System;
    using System.Windows.Forms;

    public partial class LicInstall2OptServer
    {
        private void LicInstall2OptServer_Load(object sender, EventArgs e)
        {
            if (!this.m_init)
            {
                // The flag stops a later load from filling the grid again, and events are allowed
                // only after the first fill.
                this.m_init = true;
                this.RefreshServers();
                this.m_AllowEvents = true;
            }
        }

        private unsafe void buttonSearch_Click(object sender, EventArgs e)
        {
            Functions.SearchServers(this.m_pHelper, NETWORK_SEARCH.SEARCH_NETWORK);
            this.RefreshServers();
        }

        private unsafe void buttonDefineServer_Click(object sender, EventArgs e)
        {
            string name = Functions.DefineServer(this.FindForm(), this.m_pHelper);
            // The grid is rebuilt first so that a newly defined name has a row to select.
            this.RefreshServers();
            this.SelectServerOnGrid(name);
        }

        private void RefreshServers()
        {
            this.m_dtServers = this.m_pHelperManaged.CreateServerDataTable(true, CONNECTION_TYPE.CONNECTION_TYPE_NETWORK);
            this.dataGridViewServerList.DataSource = this.m_dtServers;
            this.UpdateButtons();
        }
    }
}
