/*
 * A wizard page that runs the license update on a worker thread and shows progress in a rich text
 * box. UpdateLicensesAsync starts the thread, UpdateLicenses runs off the UI thread, and its bool
 * result is posted back to the UI thread through delegateUpdateLicensesComplete with BeginInvoke.
 * The owner must set that delegate before starting, or the result is dropped. The progress box is
 * cleared only on the first Load.
 */
namespace LicenseWizard
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Versioning;
    using System.Threading;
    using System.Windows.Forms;

    public partial class UpdateFromInternetPanel : LicenseWizardPanel
    {
        private ErrorProvider errorProvider1;
        private RichTextBox richUpdateProgress;
        private IContainer components;
        private unsafe LicenseWizardHelper* m_pHelper;
        private LicenseWizardHelperManaged m_pHelperManaged;
        private servercode m_servercode;
        private DataTable m_dtServers;
        private bool m_AllowEvents;
        private bool m_init;
        private LicenseControls m_LicenseControls;
        /// <summary>
        /// Set by the owner; invoked on the UI thread with the result of UpdateLicenses.
        /// </summary>
        public DelegateUpdateLicensesComplete delegateUpdateLicensesComplete;
        public Thread m_thread;

        public unsafe UpdateFromInternetPanel(LicenseWizardHelper* helper, LicenseWizardHelperManaged helperManaged, LicenseControls licenseControls)
        {
            this.m_pHelper = helper;
            this.m_pHelperManaged = helperManaged;
            this.m_AllowEvents = false;
            this.m_init = false;
            this.m_LicenseControls = licenseControls;
            bool initialized = false;
            try
            {
                this.InitializeComponent();
                this.Init();
                initialized = true;
            }
            finally
            {
                if (!initialized)
                {
                    base.Dispose(true);
                }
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

        private void LicInstall2OptUpdate_Load(object sender, EventArgs e)
        {
            // m_init makes the clear happen once, so later Load events keep the progress text.
            if (!this.m_init)
            {
                this.m_pHelperManaged.ClearText(this.richUpdateProgress);
                this.m_init = true;
            }
        }

        private unsafe void Init()
        {
            // With a null helper m_AllowEvents stays false; otherwise it is held false during the
            // forced layout and turned on only afterwards.
            if (this.m_pHelper != null)
            {
                this.m_AllowEvents = false;
                this.PerformLayout();
                this.m_AllowEvents = true;
            }
        }

        /// <summary>
        /// Thread entry point where obj is the panel passed to Start. BeginInvoke needs the panel's
        /// window handle to exist and returns without waiting for the delegate to run.
        /// </summary>
        private static void UpdateLicensesThread(object obj)
        {
            bool result = ((UpdateFromInternetPanel) obj).UpdateLicenses();
            if (((UpdateFromInternetPanel)obj).delegateUpdateLicensesComplete != null)
            {
                object[] args = new object[] { result };
                ((Control)obj).BeginInvoke(((UpdateFromInternetPanel)obj).delegateUpdateLicensesComplete, args);
            }
        }

        public void UpdateLicensesAsync()
        {
            // Each call starts a new thread, and m_thread keeps only the most recent one.
            this.m_thread = new Thread(new ParameterizedThreadStart(UpdateFromInternetPanel.UpdateLicensesThread));
            this.m_thread.Start(this);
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
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// The bool is marshaled as one byte and carries the result passed from
        /// UpdateLicensesThread.
        /// </summary>
        public delegate void DelegateUpdateLicensesComplete([MarshalAs(UnmanagedType.U1)] bool result);
    }
}
