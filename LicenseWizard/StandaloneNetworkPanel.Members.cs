#nullable disable
namespace LicenseWizard;

public partial class StandaloneNetworkPanel
{
  private void Init()
  {
    // Events raised by the first layout pass are ignored.
    this.m_AllowEvents = false;
    this.PerformLayout();
    this.m_AllowEvents = true;
  }
}
