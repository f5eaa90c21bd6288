/*
 * Lists servers in a read-only, single-row-select grid, with buttons to search the network or
 * define a server. The panel shares a native helper pointer and a managed helper with the other
 * wizard pages. UpdateButtons sorts the grid by name and stores whether the server table has rows
 * in the native wizard data. It then enables the third wizard button on that same result, and
 * NetworkServersFound reads the stored flag back.
 */
using Interop;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#nullable disable
namespace LicenseWizard;

public partial class ConnectToServerPanel : LicenseWizardPanel
{
  private IContainer components;
  private DataGridView dataGridViewServerList;
  private Label labelListOfServers;
  private Button buttonSearch;
  private Button buttonDefineServer;
  private unsafe LicenseWizardHelper* m_pHelper;
  private LicenseWizardHelperManaged m_pHelperManaged;
  private DataTable m_dtServers;
  private bool m_AllowEvents;
  private bool m_init;

  /// <summary>
  /// If InitializeComponent throws, initialized stays false and the finally block disposes the base
  /// control before the exception propagates.
  /// </summary>
  public unsafe ConnectToServerPanel(
    LicenseWizardHelper* helper,
    LicenseWizardHelperManaged helperManaged)
  {
    this.m_pHelper = helper;
    this.m_pHelperManaged = helperManaged;
    this.m_AllowEvents = false;
    this.m_init = false;
    bool initialized = false;
    try
    {
      this.InitializeComponent();
      initialized = true;
    }
    finally
    {
      if (!initialized)
        base.Dispose(true);
    }
  }

  [HandleProcessCorruptedStateExceptions]
  protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      try
      {
        if (this.components != null)
          this.components.Dispose();
      }
      finally
      {
        base.Dispose(disposing);
      }
    }
    else
      base.Dispose(false);
  }

  private void InitializeComponent()
  {
    this.dataGridViewServerList = new DataGridView();
    this.labelListOfServers = new Label();
    this.buttonSearch = new Button();
    this.buttonDefineServer = new Button();
    ((ISupportInitialize) this.dataGridViewServerList).BeginInit();
    this.SuspendLayout();
    this.dataGridViewServerList.AllowUserToAddRows = false;
    this.dataGridViewServerList.AllowUserToDeleteRows = false;
    this.dataGridViewServerList.AllowUserToResizeColumns = false;
    this.dataGridViewServerList.AllowUserToResizeRows = false;
    this.dataGridViewServerList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
    this.dataGridViewServerList.BackgroundColor = SystemColors.Control;
    this.dataGridViewServerList.CellBorderStyle = DataGridViewCellBorderStyle.None;
    this.dataGridViewServerList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
    this.dataGridViewServerList.ColumnHeadersVisible = false;
    this.dataGridViewServerList.EnableHeadersVisualStyles = false;
    this.dataGridViewServerList.Location = new Point(134, 21);
    this.dataGridViewServerList.MultiSelect = false;
    this.dataGridViewServerList.Name = "dataGridViewServerList";
    this.dataGridViewServerList.ReadOnly = true;
    this.dataGridViewServerList.RowHeadersVisible = false;
    this.dataGridViewServerList.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
    this.dataGridViewServerList.ScrollBars = ScrollBars.Vertical;
    this.dataGridViewServerList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
    this.dataGridViewServerList.ShowEditingIcon = false;
    this.dataGridViewServerList.Size = new Size(263, 204);
    this.dataGridViewServerList.TabIndex = 5;
    this.labelListOfServers.AutoSize = true;
    this.labelListOfServers.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.labelListOfServers.Location = new Point(137, 4);
    this.labelListOfServers.Name = "labelListOfServers";
    this.labelListOfServers.Size = new Size(74, 13);
    this.labelListOfServers.TabIndex = 24;
    this.labelListOfServers.Text = "List of Servers";
    this.buttonSearch.FlatStyle = FlatStyle.Flat;
    this.buttonSearch.Location = new Point(3, 21);
    this.buttonSearch.Name = "buttonSearch";
    this.buttonSearch.Size = new Size(125, 23);
    this.buttonSearch.TabIndex = 2;
    this.buttonSearch.Text = "Search Network";
    this.buttonSearch.UseVisualStyleBackColor = true;
    this.buttonSearch.Click += new EventHandler(this.buttonSearch_Click);
    this.buttonDefineServer.FlatStyle = FlatStyle.Flat;
    this.buttonDefineServer.Location = new Point(3, 50);
    this.buttonDefineServer.Name = "buttonDefineServer";
    this.buttonDefineServer.Size = new Size(125, 23);
    this.buttonDefineServer.TabIndex = 3;
    this.buttonDefineServer.Text = "Define Server";
    this.buttonDefineServer.UseVisualStyleBackColor = true;
    this.buttonDefineServer.Click += new EventHandler(this.buttonDefineServer_Click);
    this.AutoScaleDimensions = new SizeF(96f, 96f);
    this.AutoScaleMode = AutoScaleMode.Dpi;
    this.Controls.Add(this.buttonDefineServer);
    this.Controls.Add(this.buttonSearch);
    this.Controls.Add(this.labelListOfServers);
    this.Controls.Add(this.dataGridViewServerList);
    this.Name = "ConnectToServerPanel";
    this.Size = new Size(400, 239);
    this.Load += new EventHandler(this.ConnectToServerPanel_Load);
    ((ISupportInitialize) this.dataGridViewServerList).EndInit();
    this.ResumeLayout(false);
    this.PerformLayout();
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool NetworkServersFound()
  {
    // The helper pointer is reinterpreted as LicenseWizardData*; GC.KeepAlive keeps the panel
    // reachable until the native call returns.
    bool found = LicenseWizardData.GetNetworkServersFound((LicenseWizardData*) this.m_pHelper);
    GC.KeepAlive(this);
    return found;
  }

  public void SetFocus()
  {
    this.dataGridViewServerList.Focus();
    GC.KeepAlive(this);
  }

  public int NetworkServerCount()
  {
    // Counts rows in the backing table, not in the grid.
    int count = this.m_dtServers.Rows.Count;
    GC.KeepAlive(this);
    return count;
  }

  /// <summary>
  /// Scans rows in order with case-sensitive string.Compare on the Name cell and selects the first
  /// match; looking for "B" in rows A, B, C stops at index 1. An empty grid selects nothing.
  /// </summary>
  private void SelectServerOnGrid(string currentServerName)
  {
    int index = 0;
    if (0 < this.dataGridViewServerList.Rows.Count)
    {
      while (true)
      {
        DataGridViewRow row = this.dataGridViewServerList.Rows[index];
        string name = row.Cells["Name"].Value.ToString();
        if (string.Compare(currentServerName, name) != 0)
        {
          ++index;
          if (index < this.dataGridViewServerList.Rows.Count)
            continue;
          break;
        }
        break;
      }
      // After a full pass without a match, index equals the row count, so nothing is selected.
      if (index < this.dataGridViewServerList.Rows.Count)
      {
        this.dataGridViewServerList.CurrentCell = this.dataGridViewServerList.Rows[index].Cells["Name"];
        this.dataGridViewServerList.Rows[index].Selected = true;
      }
    }
    GC.KeepAlive(this);
  }

  private void Sort()
  {
    this.dataGridViewServerList.Sort(this.dataGridViewServerList.Columns["Name"], ListSortDirection.Ascending);
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Sorts first, so the grid is ordered by name whenever the button state is refreshed.
  /// </summary>
  private unsafe void UpdateButtons()
  {
    this.Sort();
    bool found = this.m_dtServers.Rows.Count > 0;
    LicenseWizardData.SetNetworkServersFound((LicenseWizardData*) this.m_pHelper, found);
    this.m_pHelperManaged.EnableButton(LicenseWizardHelperManaged.BUTTONS.BUTTON3, found);
    GC.KeepAlive(this);
  }
}
