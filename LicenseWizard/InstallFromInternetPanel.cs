/*
 * A wizard panel that shows a read-only lock code and recovery code beside a server-code entry. It
 * works through a native helper pointer and a managed helper, both supplied by whoever creates it.
 * The constructor stores both helpers and switches events off before it builds the controls, then
 * calls Init. Showing the panel makes the server code editable and calls RefreshData. Hiding it
 * calls ParseData only when the server-code control returns a value.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LicenseWizard
{
	/// <summary>
	/// Summary description for InstallFromInternetPanel.
	/// </summary>
	public partial class InstallFromInternetPanel : LicenseWizardPanel
	{
		private System.Windows.Forms.Label labelServercode;
		private System.Windows.Forms.Label labelHeading;
		private System.Windows.Forms.TextBox textBoxLockCode;
		private System.Windows.Forms.Label labelLockCode;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBoxRecoveryCode;
		private System.Windows.Forms.Label labelRecoveryCode;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Stored exactly as passed in; Dispose here does not release it.
		/// </summary>
		unsafe private LicenseWizardHelper* m_pHelper;
		private LicenseWizardHelperManaged m_pHelperManaged;
		
		servercode m_servercode;
		/// <summary>
		/// Set to false before InitializeComponent and Init run.
		/// </summary>
		private bool m_AllowEvents;

		unsafe public InstallFromInternetPanel(LicenseWizardHelper* helper, LicenseWizardHelperManaged helperManaged)
		{
			m_pHelper = helper;
			m_pHelperManaged = helperManaged;
			m_AllowEvents = false;
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			Init();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.labelServercode = new System.Windows.Forms.Label();
			this.labelHeading = new System.Windows.Forms.Label();
			this.textBoxLockCode = new System.Windows.Forms.TextBox();
			this.labelLockCode = new System.Windows.Forms.Label();
			this.textBoxRecoveryCode = new System.Windows.Forms.TextBox();
			this.labelRecoveryCode = new System.Windows.Forms.Label();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// labelServercode
			// 
			this.labelServercode.AutoSize = true;
			this.labelServercode.Location = new System.Drawing.Point(17, 45);
			this.labelServercode.Name = "labelServercode";
			this.labelServercode.Size = new System.Drawing.Size(65, 13);
			this.labelServercode.TabIndex = 11;
			this.labelServercode.Text = "Servercode:";
			// 
			// labelHeading
			// 
			this.labelHeading.AutoSize = true;
			this.labelHeading.Location = new System.Drawing.Point(17, 17);
			this.labelHeading.Name = "labelHeading";
			this.labelHeading.Size = new System.Drawing.Size(283, 13);
			this.labelHeading.TabIndex = 8;
			this.labelHeading.Text = "Enter the details below and then select the Install button";
			// 
			// textBoxLockCode
			// 
			this.textBoxLockCode.BackColor = System.Drawing.SystemColors.ControlLight;
			this.textBoxLockCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxLockCode.Location = new System.Drawing.Point(155, 71);
			this.textBoxLockCode.Name = "textBoxLockCode";
			this.textBoxLockCode.ReadOnly = true;
			this.textBoxLockCode.Size = new System.Drawing.Size(226, 20);
			this.textBoxLockCode.TabIndex = 2;
			this.textBoxLockCode.TabStop = false;
			// 
			// labelLockCode
			// 
			this.labelLockCode.AutoSize = true;
			this.labelLockCode.Location = new System.Drawing.Point(17, 74);
			this.labelLockCode.Name = "labelLockCode";
			this.labelLockCode.Size = new System.Drawing.Size(62, 13);
			this.labelLockCode.TabIndex = 16;
			this.labelLockCode.Text = "Lock Code:";
			// 
			// textBoxRecoveryCode
			// 
			this.textBoxRecoveryCode.BackColor = System.Drawing.SystemColors.ControlLight;
			this.textBoxRecoveryCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxRecoveryCode.Location = new System.Drawing.Point(155, 97);
			this.textBoxRecoveryCode.Name = "textBoxRecoveryCode";
			this.textBoxRecoveryCode.ReadOnly = true;
			this.textBoxRecoveryCode.Size = new System.Drawing.Size(226, 20);
			this.textBoxRecoveryCode.TabIndex = 3;
			this.textBoxRecoveryCode.TabStop = false;
			// 
			// labelRecoveryCode
			// 
			this.labelRecoveryCode.AutoSize = true;
			this.labelRecoveryCode.Location = new System.Drawing.Point(17, 100);
			this.labelRecoveryCode.Name = "labelRecoveryCode";
			this.labelRecoveryCode.Size = new System.Drawing.Size(84, 13);
			this.labelRecoveryCode.TabIndex = 18;
			this.labelRecoveryCode.Text = "Recovery Code:";
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// InstallFromInternetPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.labelRecoveryCode);
			this.Controls.Add(this.textBoxRecoveryCode);
			this.Controls.Add(this.labelLockCode);
			this.Controls.Add(this.textBoxLockCode);
			this.Controls.Add(this.labelServercode);
			this.Controls.Add(this.labelHeading);
			this.Name = "InstallOptionsPanel";
			this.Size = new System.Drawing.Size(400, 239);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public void SetServerCodeReadOnly(bool @readonly)
		{
			m_servercode.ReadOnly(@readonly);
		}

		public override void OnShowPanel()
		{
			SetServerCodeReadOnly(false);
			RefreshData();
		}

		public override void OnHidePanel()
		{
			// A null server code skips parsing, but an empty non-null string still reaches
			// ParseData.
			if(m_servercode.GetServerCode()!=null)
			{
				
				ParseData();
			}
		}
	}
}
