/*
 * A wizard page control that lists servers in a read-only grid, one row selectable at a time,
 * beside Search Network and Define Server buttons. The constructor supplies a native helper
 * pointer and a managed helper. The found-servers flag is stored in native data reached through
 * that pointer. UpdateButtons sorts the grid by name, then sets that flag and the helper's third
 * button from whether the server table has any rows.
 */
namespace LicenseWizard
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class LicInstall2OptServer : UserControl
    {
        private DataGridView dataGridViewServerList;
        private Label labelListOfServers;
        private Button buttonSearch;
        private Button buttonDefineServer;
        private Container components;
        /// <summary>
        /// Cast to LicenseWizardData* whenever the found-servers flag is read or written.
        /// </summary>
        private unsafe LicenseWizardHelper* m_pHelper;
        private LicenseWizardHelperManaged m_pHelperManaged;
        private DataTable m_dtServers;
        private bool m_AllowEvents;
        private bool m_init;

        public unsafe LicInstall2OptServer(LicenseWizardHelper* helper, LicenseWizardHelperManaged helperManaged)
        {
            this.m_pHelper = helper;
            this.m_pHelperManaged = helperManaged;
            this.m_AllowEvents = false;
            this.m_init = false;
            try
            {
                this.InitializeComponent();
            }
            catch
            {
                // If building the child controls throws, the partly built control is disposed
                // before the exception is rethrown.
                base.Dispose(true);
                throw;
            }
        }

        private void DisposeComponents()
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }

        private void InitializeComponent()
        {
            this.dataGridViewServerList = new DataGridView();
            this.labelListOfServers = new Label();
            this.buttonSearch = new Button();
            this.buttonDefineServer = new Button();
            ((ISupportInitialize)this.dataGridViewServerList).BeginInit();
            base.SuspendLayout();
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
            this.labelListOfServers.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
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
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.Controls.Add(this.buttonDefineServer);
            base.Controls.Add(this.buttonSearch);
            base.Controls.Add(this.labelListOfServers);
            base.Controls.Add(this.dataGridViewServerList);
            base.Name = "LicInstall2OptServer";
            base.Size = new Size(400, 239);
            base.Load += new EventHandler(this.LicInstall2OptServer_Load);
            ((ISupportInitialize)this.dataGridViewServerList).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool NetworkServersFound()
        {
            return Module1.GetNetworkServersFound((LicenseWizardData*)this.m_pHelper);
        }

        public void SetFocus()
        {
            this.dataGridViewServerList.Focus();
        }

        public int NetworkServerCount()
        {
            return this.m_dtServers.Rows.Count;
        }

        private void SelectServerOnGrid(string currentServerName)
        {
            for (int index = 0; index < this.dataGridViewServerList.Rows.Count; index++)
            {
                // Culture-sensitive, case-sensitive comparison on the Name cell. The first match
                // becomes the current cell and selected row, and later rows with the same name are
                // ignored. With no match the selection stays as it was.
                if (string.Compare(currentServerName, this.dataGridViewServerList.Rows[index].Cells["Name"].Value.ToString()) == 0)
                {
                    this.dataGridViewServerList.CurrentCell = this.dataGridViewServerList.Rows[index].Cells["Name"];
                    this.dataGridViewServerList.Rows[index].Selected = true;
                    break;
                }
            }
        }

        private void Sort()
        {
            this.dataGridViewServerList.Sort(this.dataGridViewServerList.Columns["Name"], ListSortDirection.Ascending);
        }

        private unsafe void UpdateButtons()
        {
            this.Sort();
            // Zero rows clears the flag and disables BUTTON3, while one or more rows sets the flag
            // and enables it.
            bool found = this.m_dtServers.Rows.Count > 0;
            Module1.SetNetworkServersFound((LicenseWizardData*)this.m_pHelper, found);
            this.m_pHelperManaged.EnableButton(LicenseWizardHelperManaged.BUTTONS.BUTTON3, found);
        }

        [HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeComponents();
                }
                finally
                {
                    // The finally block runs base disposal even if disposing the components
                    // throws.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
