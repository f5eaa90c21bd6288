/*
 * A wizard panel for picking a USB security device from a drop-down list, with a Refresh button
 * beside the prompt. RefreshList can first run a standalone search through the native helper, then
 * builds a server table from the managed helper, keeps it and binds it to the list. Selection
 * changes reach UpdateData only while m_AllowEvents is true.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace LicenseWizard
{
	public partial class SwitchStandalonePanel : LicenseWizardPanel
	{
		private Label labelSelectServer;
		private ErrorProvider errorProvider1;
		private ComboBox comboBoxServerList;
		private Button buttonRefresh;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;
		private unsafe LicenseWizardHelper* m_pHelper;
		private LicenseWizardHelperManaged m_pHelperManaged;
		private DataTable m_dtServers;
		bool m_AllowEvents = false;
		bool m_init = false;
		LicenseList m_licenseList;

		/// <summary>
		/// Flags are cleared before InitializeComponent, so the handlers wired there start
		/// disabled.
		/// </summary>
		public unsafe SwitchStandalonePanel(LicenseWizardHelper* helper, LicenseWizardHelperManaged helperManaged)
		{
			m_pHelper = helper;
			m_pHelperManaged = helperManaged;
			m_AllowEvents = false;
			m_init = false;

			InitializeComponent();
			Init();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// 
		protected override void Dispose(bool disposing)
		{
			try
			{
				if ( disposing )
				{
					if ( components != null )
					{
						components.Dispose();
					}
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.labelSelectServer = new System.Windows.Forms.Label();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.comboBoxServerList = new System.Windows.Forms.ComboBox();
			this.buttonRefresh = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// labelSelectServer
			// 
			this.labelSelectServer.AutoSize = true;
			this.labelSelectServer.Location = new System.Drawing.Point(0, 5);
			this.labelSelectServer.Name = "labelSelectServer";
			this.labelSelectServer.Size = new System.Drawing.Size(255, 13);
			this.labelSelectServer.TabIndex = 34;
			this.labelSelectServer.Text = "Select your USB security device from the list below:";
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// comboBoxServerList
			// 
			this.comboBoxServerList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxServerList.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.comboBoxServerList.FormattingEnabled = true;
			this.comboBoxServerList.Location = new System.Drawing.Point(0, 28);
			this.comboBoxServerList.Name = "comboBoxServerList";
			this.comboBoxServerList.Size = new System.Drawing.Size(400, 21);
			this.comboBoxServerList.TabIndex = 37;
			this.comboBoxServerList.SelectedIndexChanged += new System.EventHandler(this.comboBoxServerList_SelectedIndexChanged);
			// 
			// buttonRefresh
			// 
			this.buttonRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonRefresh.Location = new System.Drawing.Point(308, 0);
			this.buttonRefresh.Name = "buttonRefresh";
			this.buttonRefresh.Size = new System.Drawing.Size(92, 23);
			this.buttonRefresh.TabIndex = 38;
			this.buttonRefresh.Text = "Refresh";
			this.buttonRefresh.UseVisualStyleBackColor = true;
			this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
			// 
			// SwitchStandalonePanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.buttonRefresh);
			this.Controls.Add(this.comboBoxServerList);
			this.Controls.Add(this.labelSelectServer);
			this.Name = "LicInstall2OptSwitchStandalone";
			this.Size = new System.Drawing.Size(400, 239);
			this.Load += new System.EventHandler(this.LicInstall2OptSwitchStandalone_Load);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void comboBoxServerList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (m_AllowEvents)
			{
				UpdateData();
			}
		}

		public unsafe void RefreshList(bool readServerDetails)
		{
			// Passing false skips the native search and only rebuilds and rebinds the table.
			if (readServerDetails)
			{
				Functions.SearchServers(m_pHelper, NETWORK_SEARCH.SEARCH_STANDALONE);
			}
			
			// False and CONNECTION_TYPE_PROGRAM are fixed arguments for every refresh, whether or
			// not a search ran.
			DataTable dtServers = m_pHelperManaged.CreateServerDataTable(false, CONNECTION_TYPE.CONNECTION_TYPE_PROGRAM);

			m_dtServers = dtServers;

			m_pHelperManaged.SetDataSource(comboBoxServerList, dtServers);
		}
	}
}
