/*
 * A wizard page for activating a standalone license: it shows the selected key and the lock code
 * in read-only boxes beside a servercode field. The LicenseControls object is supplied by the
 * caller rather than created here, so it may be shared with other panels. Whether the servercode
 * can be edited is set from outside through ServerCodeControlEnabled, and leaving the page parses
 * the data only when a servercode was entered.
 */
namespace LicenseWizard
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class InstallStandalonePanel : LicenseWizardPanel
    {
        private Label labelLockCode;
        /// <summary>
        /// Read-only and out of the tab order, so the lock code can be selected and copied but not
        /// edited.
        /// </summary>
        private TextBox textBoxLockCode;
        private Label labelServercode;
        private Label labelSelectedKey;
        private TextBox textSelectedKey;
        private IContainer components;
        private unsafe LicenseWizardHelper* m_pHelper;
        private LicenseWizardHelperManaged m_pHelperManaged;
        private servercode m_servercode;
        private bool m_AllowEvents;
        private bool m_init;
        private LicenseControls m_licenseControls;

        public unsafe InstallStandalonePanel(LicenseWizardHelper* helper, LicenseWizardHelperManaged helperManaged, LicenseControls licenseControls)
        {
            this.m_pHelper = helper;
            this.m_pHelperManaged = helperManaged;
            this.m_AllowEvents = false;
            this.m_init = false;
            this.m_licenseControls = licenseControls;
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
            this.labelLockCode = new System.Windows.Forms.Label();
            this.textBoxLockCode = new System.Windows.Forms.TextBox();
            this.labelServercode = new System.Windows.Forms.Label();
            this.labelSelectedKey = new System.Windows.Forms.Label();
            this.textSelectedKey = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelLockCode
            // 
            this.labelLockCode.AutoSize = true;
            this.labelLockCode.Location = new System.Drawing.Point(6, 73);
            this.labelLockCode.Name = "labelLockCode";
            this.labelLockCode.Size = new System.Drawing.Size(62, 13);
            this.labelLockCode.TabIndex = 33;
            this.labelLockCode.Text = "Lock Code:";
            // 
            // textBoxLockCode
            // 
            this.textBoxLockCode.BackColor = System.Drawing.SystemColors.ControlLight;
            this.textBoxLockCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxLockCode.Location = new System.Drawing.Point(141, 71);
            this.textBoxLockCode.Name = "textBoxLockCode";
            this.textBoxLockCode.ReadOnly = true;
            this.textBoxLockCode.Size = new System.Drawing.Size(224, 20);
            this.textBoxLockCode.TabIndex = 31;
            this.textBoxLockCode.TabStop = false;
            // 
            // labelServercode
            // 
            this.labelServercode.AutoSize = true;
            this.labelServercode.Location = new System.Drawing.Point(6, 98);
            this.labelServercode.Name = "labelServercode";
            this.labelServercode.Size = new System.Drawing.Size(65, 13);
            this.labelServercode.TabIndex = 32;
            this.labelServercode.Text = "Servercode:";
            // 
            // labelSelectedKey
            // 
            this.labelSelectedKey.AutoSize = true;
            this.labelSelectedKey.Location = new System.Drawing.Point(6, 46);
            this.labelSelectedKey.Name = "labelSelectedKey";
            this.labelSelectedKey.Size = new System.Drawing.Size(100, 13);
            this.labelSelectedKey.TabIndex = 34;
            this.labelSelectedKey.Text = "Activate license for:";
            // 
            // textSelectedKey
            // 
            this.textSelectedKey.BackColor = System.Drawing.SystemColors.ControlLight;
            this.textSelectedKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textSelectedKey.Location = new System.Drawing.Point(141, 44);
            this.textSelectedKey.Name = "textSelectedKey";
            this.textSelectedKey.ReadOnly = true;
            this.textSelectedKey.Size = new System.Drawing.Size(224, 20);
            this.textSelectedKey.TabIndex = 35;
            this.textSelectedKey.TabStop = false;
            // 
            // InstallStandalonePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.textSelectedKey);
            this.Controls.Add(this.labelSelectedKey);
            this.Controls.Add(this.labelLockCode);
            this.Controls.Add(this.textBoxLockCode);
            this.Controls.Add(this.labelServercode);
            this.Name = "InstallStandalonePanel";
            this.Size = new System.Drawing.Size(400, 239);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.InstallStandalonePanel_Layout);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The argument is inverted into ReadOnly: bEnabled true gives ReadOnly(false), and
        /// bEnabled false gives ReadOnly(true).
        /// </summary>
        public void ServerCodeControlEnabled([MarshalAs(UnmanagedType.U1)] bool bEnabled)
        {
            this.m_servercode.ReadOnly(!bEnabled);
        }

        public override void OnHidePanel()
        {
            // Leaving the page with an empty servercode skips ParseData, so nothing is parsed from
            // a blank field.
            if (this.m_servercode.GetServerCode() != "")
            {
                this.ParseData();
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Disposing releases components first, with base.Dispose(true) in finally so it runs
            // even if that throws; the finalizer path goes straight to the base.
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
