/*
 * Updates the chosen key from the internet, reporting in this page's progress box.
 */
namespace LicenseWizard
{
	public partial class LicInstall2OptUpdate
	{
		private unsafe bool UpdateLicenses()
		{
			return Functions.UpdateKeyFromInternet(m_pHelper, m_LicenseControls, richUpdateProgress);
		}
	}
}
