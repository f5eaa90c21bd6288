/*
 * Hands the helper, licence controls and progress box to Functions.UpdateKeyFromInternet,
 * returning its result.
 */
namespace LicenseWizard
{
    public partial class UpdateFromInternetPanel
    {
        private unsafe bool UpdateLicenses()
        {
            return Functions.UpdateKeyFromInternet(this.m_pHelper, this.m_LicenseControls, this.richUpdateProgress);
        }
    }
}
