namespace LicenseWizard
{
    using System.Drawing;
    using System.Windows.Forms;
    using LicenseSystem;

    public partial class InstallStandalonePanel
    {
        private void Init()
        {
            this.m_servercode = new servercode();
            this.m_servercode.Location = new Point(141, 95);
            this.m_servercode.Size = new Size(226, 20);
            this.m_servercode.Name = "m_servercode";
            this.m_servercode.TabIndex = 1;
            this.Controls.Add(this.m_servercode);
            this.m_licenseControls.RegisterErrorProvider(this.components);
            this.m_init = true;
        }

        /// <summary>
        /// Each layout shows the chosen key and its lock code.
        /// </summary>
        private unsafe void InstallStandalonePanel_Layout(object sender, LayoutEventArgs e)
        {
            string key = Module1.GetEntry(&this.m_pHelper->m_selectedKey);
            if (this.textSelectedKey.Text != key || this.textBoxLockCode.Text.Length == 0)
            {
                UsbKey usbKey = LocalLicenseSystem.FindKey(key);
                this.textSelectedKey.Text = key;
                this.textBoxLockCode.Text = usbKey != null ? usbKey.LockCode : "";
            }
        }

        /// <summary>
        /// The key may have changed since the last show, so the page is laid out again.
        /// </summary>
        public override void OnShowPanel()
        {
            this.PerformLayout();
        }

        public unsafe void ParseData()
        {
            Module1.SetEntry(&this.m_pHelper->m_serverCode, this.m_servercode.GetServerCode());
            Module1.SetEntry(&this.m_pHelper->m_lockCode, this.textBoxLockCode.Text);
        }

        /// <summary>
        /// The server code must have its 7 digits; otherwise the error is shown beside it.
        /// </summary>
        public bool IsValidated()
        {
            bool valid = this.m_servercode.GetServerCodeInternal().Length == 7;
            this.m_licenseControls.SetError(this.m_servercode, valid ? "" : "Enter the 7 digit server code.");
            return valid;
        }
    }
}
