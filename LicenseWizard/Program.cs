using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GalroFen.Utilities;

[assembly: InternalsVisibleTo("LicenseWizard.Tests")]

namespace LicenseWizard
{
	internal static class Program
	{
		/// <summary>
		/// Creates the native helper, its managed side and the profile manager for the configured
		/// product, runs the wizard from its connection-type page, then releases them. The exit code
		/// is 1 when the wizard was cancelled, else 0.
		/// </summary>
		[STAThread]
		private unsafe static int Main()
		{
			Application.EnableVisualStyles();
			LicenseWizardHelper* helper = Module1.CreateHelper();
			CLicenseProfile* profileManager = Module1.CreateProfileManager();
			using (LicenseWizardForm form = new LicenseWizardForm(helper, new LicenseWizardHelperManaged(helper), profileManager, ClsConfig.ProductNumber))
			{
				Application.Run(form);
			}
			Module1.ReleaseProfileManager(profileManager);
			Module1.ReleaseHelper(helper);
			return Module1.ExitCode;
		}
	}
}
