/*
 * Writes the chosen key or server and the last error into the details box.
 */
namespace LicenseWizard
{
	public partial class LicInstall2OptFix
	{
		private unsafe void LicInstall2OptFix_Load(object sender, System.EventArgs e)
		{
			Functions.WriteServerDetails(m_pHelper, richServerDetails);
		}
	}
}
