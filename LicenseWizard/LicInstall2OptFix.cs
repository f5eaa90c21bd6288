/*
 * A Windows Forms user control that fills itself with one borderless, read-only rich text box on
 * the system control colour. The constructor keeps a native helper pointer and its managed
 * counterpart, resets both flags, then builds the child controls; LicensesFound reports the
 * licenses-found flag to callers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LicenseWizard
{
	public partial class LicInstall2OptFix : UserControl
	{
		private RichTextBox richServerDetails;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private Container components = null;
		/// <summary>
		/// Raw native helper pointer, kept as given; it can only be used from an unsafe context.
		/// </summary>
		private unsafe LicenseWizardHelper* m_pHelper;
		private LicenseWizardHelperManaged m_pHelperManaged;
		bool m_AllowEvents = false;
		bool m_LicensesFound = false;

		public unsafe LicInstall2OptFix(LicenseWizardHelper* helper, LicenseWizardHelperManaged helperManaged)
		{
			m_pHelper = helper;
			m_pHelperManaged = helperManaged;
			m_AllowEvents = false;
			m_LicensesFound = false;

			InitializeComponent();
		}

		public bool LicensesFound()
		{
			return m_LicensesFound;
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
			// LicInstall2OptFix
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.richServerDetails);
			this.Name = "LicInstall2OptFix";
			this.Size = new System.Drawing.Size(400, 169);
			this.Load += new System.EventHandler(this.LicInstall2OptFix_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
