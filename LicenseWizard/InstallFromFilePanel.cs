/*
 * A wizard page that asks for a license file path, typed into a text box or picked through the
 * '...' button, beside a servercode field. The constructor builds the controls and only then calls
 * Init, so Init can rely on every control existing. Each time the page is left, OnHidePanel calls
 * ParseData.
 */
namespace LicenseWizard
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class InstallFromFilePanel : LicenseWizardPanel
    {
        private TextBox textBoxLicenseFile;
        private Label labelSelectLicFile;
        private Label labelServerCode;
        private Button buttonSelectFile;
        /// <summary>
        /// Created with the components container, so disposing components also disposes this
        /// provider.
        /// </summary>
        private ErrorProvider errorProvider1;
        private IContainer components;
        private unsafe LicenseWizardHelper* m_pHelper;
        private LicenseWizardHelperManaged m_pHelperManaged;
        private servercode m_servercode;
        private bool m_AllowEvents;

        /// <summary>
        /// If InitializeComponent or Init throws, initialized stays false and the finally disposes the
        /// half-built control before the exception leaves the constructor.
        /// </summary>
        public unsafe InstallFromFilePanel(LicenseWizardHelper* helper, LicenseWizardHelperManaged helperManaged)
        {
            this.m_pHelper = helper;
            this.m_pHelperManaged = helperManaged;
            this.m_AllowEvents = false;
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
            this.textBoxLicenseFile = new System.Windows.Forms.TextBox();
            this.labelSelectLicFile = new System.Windows.Forms.Label();
            this.labelServerCode = new System.Windows.Forms.Label();
            this.buttonSelectFile = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxLicenseFile
            // 
            this.textBoxLicenseFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxLicenseFile.Location = new System.Drawing.Point(120, 82);
            this.textBoxLicenseFile.Name = "textBoxLicenseFile";
            this.textBoxLicenseFile.Size = new System.Drawing.Size(225, 20);
            this.textBoxLicenseFile.TabIndex = 1;
            // 
            // labelSelectLicFile
            // 
            this.labelSelectLicFile.AutoSize = true;
            this.labelSelectLicFile.Location = new System.Drawing.Point(11, 84);
            this.labelSelectLicFile.Name = "labelSelectLicFile";
            this.labelSelectLicFile.Size = new System.Drawing.Size(66, 13);
            this.labelSelectLicFile.TabIndex = 16;
            this.labelSelectLicFile.Text = "License File:";
            // 
            // labelServerCode
            // 
            this.labelServerCode.AutoSize = true;
            this.labelServerCode.Location = new System.Drawing.Point(11, 56);
            this.labelServerCode.Name = "labelServerCode";
            this.labelServerCode.Size = new System.Drawing.Size(65, 13);
            this.labelServerCode.TabIndex = 15;
            this.labelServerCode.Text = "Servercode:";
            // 
            // buttonSelectFile
            // 
            this.buttonSelectFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSelectFile.Location = new System.Drawing.Point(351, 82);
            this.buttonSelectFile.Name = "buttonSelectFile";
            this.buttonSelectFile.Size = new System.Drawing.Size(49, 20);
            this.buttonSelectFile.TabIndex = 2;
            this.buttonSelectFile.Text = "...";
            this.buttonSelectFile.UseVisualStyleBackColor = true;
            this.buttonSelectFile.Click += new System.EventHandler(this.buttonSelectFile_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // InstallFromFilePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.buttonSelectFile);
            this.Controls.Add(this.textBoxLicenseFile);
            this.Controls.Add(this.labelSelectLicFile);
            this.Controls.Add(this.labelServerCode);
            this.Name = "InstallFromFilePanel";
            this.Size = new System.Drawing.Size(400, 239);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Unlike InstallStandalonePanel, ParseData runs on every hide, even when no servercode was
        /// entered.
        /// </summary>
        public override void OnHidePanel()
        {
            this.ParseData();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // On the disposing path the base control is released in finally even if disposing
            // components throws; the finalizer path skips managed members.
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
