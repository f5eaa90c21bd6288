/*
 * A wizard page that, each time it is shown, fills a read-only rich text box with server details
 * taken from the native helper. The constructor builds the controls and a LicenseControls object,
 * and disposes the half-built control if that throws. On disposal it aborts the init thread, if
 * one is set, before releasing components and the base control.
 */
namespace LicenseWizard
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Versioning;
    using System.Threading;
    using System.Windows.Forms;

    public class FixProblemPanel : LicenseWizardPanel
    {
        private RichTextBox richServerDetails;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Unmanaged helper handed in by the caller; this class reads it but never frees it.
        /// </summary>
        private unsafe LicenseWizardHelper* m_pHelper;
        private LicenseWizardHelperManaged m_pHelperManaged;
        private bool m_AllowEvents;
        private bool m_LicensesFound;
        private LicenseControls m_LicenseControls;
        /// <summary>
        /// Starts as null, and AbortThread does nothing while it stays null.
        /// </summary>
        private Thread m_initThread;

        public unsafe FixProblemPanel(LicenseWizardHelper* helper, LicenseWizardHelperManaged helperManaged)
        {
            this.m_pHelper = helper;
            this.m_pHelperManaged = helperManaged;
            // Events stay off and no licenses are reported until later code changes these flags.
            this.m_AllowEvents = false;
            this.m_LicensesFound = false;
            bool initialized = false;
            try
            {
                this.InitializeComponent();
                this.m_LicenseControls = new LicenseControls();
                this.m_initThread = null;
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

        [return: MarshalAs(UnmanagedType.U1)]
        public bool LicensesFound()
        {
            return this.m_LicensesFound;
        }

        /// <summary>
        /// Each time the page is shown it names the key or server whose licence failed, and why.
        /// </summary>
        public override unsafe void OnShowPanel()
        {
            Functions.WriteServerDetails(this.m_pHelper, this.richServerDetails);
        }

        private void DisposeComponents()
        {
            this.AbortThread();
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }

        private void InitializeComponent()
        {
            this.richServerDetails = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // richServerDetails
            // 
            this.richServerDetails.BackColor = System.Drawing.SystemColors.Control;
            this.richServerDetails.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richServerDetails.Location = new System.Drawing.Point(0, 0);
            this.richServerDetails.Name = "richServerDetails";
            this.richServerDetails.ReadOnly = true;
            this.richServerDetails.Size = new System.Drawing.Size(399, 166);
            this.richServerDetails.TabIndex = 5;
            this.richServerDetails.Text = "";
            // 
            // FixProblemPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.richServerDetails);
            this.Name = "FixProblemPanel";
            this.Size = new System.Drawing.Size(400, 169);
            this.ResumeLayout(false);

        }

        public void AbortThread()
        {
            if (this.m_initThread != null)
            {
                this.m_initThread.Abort();
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // On the disposing path, base.Dispose(true) sits in finally so the base control is
            // released even if component disposal throws; the finalizer path (false) touches no
            // managed members.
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
    }
}
