using System;
using System.Windows.Forms;

#nullable disable
namespace LicenseWizard;

public partial class ConnectToServerPanel
{
  private void ConnectToServerPanel_Load(object sender, EventArgs e)
  {
    if (!this.m_init)
    {
      this.m_init = true;
      this.dataGridViewServerList.SelectionChanged += new EventHandler(this.dataGridViewServerList_SelectionChanged);
      this.RefreshServers();
    }
  }

  private unsafe void buttonSearch_Click(object sender, EventArgs e)
  {
    this.Cursor = Cursors.WaitCursor;
    Functions.SearchServers(this.m_pHelper, NETWORK_SEARCH.SEARCH_NETWORK);
    this.Cursor = Cursors.Default;
    this.RefreshServers();
  }

  private unsafe void buttonDefineServer_Click(object sender, EventArgs e)
  {
    string name = Functions.DefineServer(this.FindForm(), this.m_pHelper);
    if (name.Length > 0)
      Module1.SetEntry(&this.m_pHelper->m_selectedServer, name);
    this.RefreshServers();
  }

  /// <summary>
  /// Rebuilds the grid from the servers found and defined, keeps the chosen server selected
  /// (or the first row when it is gone) and sets the Next button.
  /// </summary>
  private unsafe void RefreshServers()
  {
    string selected = Module1.GetEntry(&this.m_pHelper->m_selectedServer);
    this.m_AllowEvents = false;
    this.m_dtServers = this.m_pHelperManaged.CreateServerDataTable(true, CONNECTION_TYPE.CONNECTION_TYPE_NETWORK);
    this.dataGridViewServerList.DataSource = this.m_dtServers;
    this.UpdateButtons();
    this.SelectServerOnGrid(selected);
    this.m_AllowEvents = true;
    this.dataGridViewServerList_SelectionChanged(this, EventArgs.Empty);
  }

  /// <summary>
  /// The selected row is the server the profile page connects to ("" while none is listed).
  /// </summary>
  private unsafe void dataGridViewServerList_SelectionChanged(object sender, EventArgs e)
  {
    if (!this.m_AllowEvents)
      return;
    DataGridViewRow row = this.dataGridViewServerList.CurrentRow;
    Module1.SetEntry(&this.m_pHelper->m_selectedServer, row != null ? row.Cells["Name"].Value.ToString() : "");
  }
}
