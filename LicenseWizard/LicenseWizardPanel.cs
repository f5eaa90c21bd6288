/*
 * Base for wizard pages; OnShowPanel and OnHidePanel do nothing unless overridden.
 */
using System.Windows.Forms;

#nullable disable
namespace LicenseWizard;

public class LicenseWizardPanel : UserControl
{
  public virtual void OnShowPanel()
  {
  }

  public virtual void OnHidePanel()
  {
  }
}
