using System.Windows.Forms;

#nullable disable
namespace LicenseWizard;

public partial class LicenseControls
{
  /// <summary>
  /// Captions by button type. The form's BUTTON_TYPE shares these values and adds Server (19) and
  /// Manual (20).
  /// </summary>
  private static readonly string[] s_buttonText = new string[21]
  {
    "Activate", "Back", "Cancel", "Close", "Configure", "Connect", "File", "Finish", "Help", "Install", "New",
    "Next", "No Internet", "OK", "Refresh", "Save", "Update", "Save As", "Home", "Server", "Manual"
  };

  internal static string ButtonText(int type) => LicenseControls.s_buttonText[type];

  /// <summary>
  /// Sets the tag the click handlers read, the caption and the display mode: ENABLED and VISIBLE
  /// are one flag each, ON is both and NONE neither.
  /// </summary>
  public void ButtonDisplay(
    Button button,
    LicenseControls.BUTTON_TYPE type,
    LicenseControls.DISPLAYMODE displayMode)
  {
    button.Tag = type;
    button.Text = LicenseControls.ButtonText((int) type);
    button.Enabled = (displayMode & LicenseControls.DISPLAYMODE.ENABLED) != 0;
    button.Visible = (displayMode & LicenseControls.DISPLAYMODE.VISIBLE) != 0;
  }
}
