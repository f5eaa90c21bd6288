/*
 * Builds the server code field of the licence-file page and copies the page's entries into the
 * native helper, where the form's install worker reads the server code and the licence file path.
 */
namespace LicenseWizard
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class InstallFromFilePanel
    {
        private void Init()
        {
            this.m_servercode = new servercode();
            this.m_servercode.Location = new Point(120, 53);
            this.m_servercode.Size = new Size(226, 20);
            this.m_servercode.Name = "m_servercode";
            this.m_servercode.TabIndex = 0;
            this.Controls.Add(this.m_servercode);
            this.m_AllowEvents = true;
        }

        /// <summary>
        /// Must run before the install starts, because the worker takes the server code and file
        /// from the helper, not from these controls.
        /// </summary>
        public unsafe void ParseData()
        {
            Module1.SetEntry(&this.m_pHelper->m_serverCode, this.m_servercode.GetServerCode());
            Module1.SetEntry(&this.m_pHelper->m_licenseFile, this.textBoxLicenseFile.Text);
        }

        private void buttonSelectFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Licence files (*.lic)|*.lic|All files (*.*)|*.*";
                // The dialog opens on the path already typed; cancelling leaves the text
                // unchanged.
                dialog.FileName = this.textBoxLicenseFile.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.textBoxLicenseFile.Text = dialog.FileName;
                }
            }
        }
    }
}
