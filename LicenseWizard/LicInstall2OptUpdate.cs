/*
 * Shows license update progress in a rich text box and runs the update on a worker thread. The
 * constructor stores the helpers and the license controls, builds the child controls, then calls
 * Init; the first Load clears the progress text. UpdateLicensesAsync starts a thread that calls
 * UpdateLicenses and, if delegateUpdateLicensesComplete is set, posts the boolean result back to
 * the control's thread, so assign the delegate before starting.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace LicenseWizard
{
	public partial class LicInstall2OptUpdate : UserControl
	{
		private ErrorProvider errorProvider1;
		private RichTextBox richUpdateProgress;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;
		private unsafe LicenseWizardHelper* m_pHelper;
		private LicenseWizardHelperManaged m_pHelperManaged;
		private servercode m_servercode;
		private DataTable m_dtServers;
		bool m_AllowEvents = false;
		bool m_init = false;
		LicenseControls m_LicenseControls;

		public unsafe LicInstall2OptUpdate(LicenseWizardHelper* helper, LicenseWizardHelperManaged helperManaged, LicenseControls licenseControls)
		{
			m_pHelper = helper;
			m_pHelperManaged = helperManaged;
			m_AllowEvents = false;
			m_init = false;
			m_LicenseControls = licenseControls;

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
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.richUpdateProgress = new System.Windows.Forms.RichTextBox();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// richUpdateProgress
			// 
			this.richUpdateProgress.BackColor = System.Drawing.SystemColors.Control;
			this.richUpdateProgress.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richUpdateProgress.Location = new System.Drawing.Point(3, 3);
			this.richUpdateProgress.Name = "richUpdateProgress";
			this.richUpdateProgress.Size = new System.Drawing.Size(394, 163);
			this.richUpdateProgress.TabIndex = 0;
			this.richUpdateProgress.Text = "";
			// 
			// LicInstall2OptUpdate
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.richUpdateProgress);
			this.Name = "LicInstall2OptUpdate";
			this.Size = new System.Drawing.Size(400, 239);
			this.Load += new System.EventHandler(this.LicInstall2OptUpdate_Load);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void LicInstall2OptUpdate_Load(object sender, System.EventArgs e)
		{
			// Guards so the progress text is cleared only on the first Load of this instance.
			if (!m_init)
			{
				m_pHelperManaged.ClearText(this.richUpdateProgress);
				m_init = true;
			}
		}

		private unsafe void Init()
		{
			if (m_pHelper != null)
			{
				// Events are held off during the forced layout pass, then enabled; with a null
				// helper they stay disabled.
				m_AllowEvents = false;
				this.PerformLayout();
				m_AllowEvents = true;
			}
		}

		private static void UpdateLicensesThread(Object obj)
		{
			bool result = ((LicInstall2OptUpdate)obj).UpdateLicenses();

			if (((LicInstall2OptUpdate)obj).delegateUpdateLicensesComplete != null)
			{
				// BeginInvoke takes an argument array, so the bool is boxed into a one-element
				// array and the callback runs later on the thread that owns the control.
				Object[] args = new Object[1];
				args[0] = result;

				((Control)obj).BeginInvoke(((LicInstall2OptUpdate)obj).delegateUpdateLicensesComplete, args);
			}
		}

		public delegate void DelegateUpdateLicensesComplete(bool result);
		public DelegateUpdateLicensesComplete delegateUpdateLicensesComplete;

		public void UpdateLicensesAsync()
		{
			System.Threading.Thread t = new System.Threading.Thread(UpdateLicensesThread);
			m_thread = t;
			t.Start(this);
		}

		public System.Threading.Thread m_thread;
	}
}
