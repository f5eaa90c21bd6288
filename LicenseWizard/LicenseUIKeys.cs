/*
 * Carries one key press result: digit text and a backspace flag.
 */
#nullable disable
namespace LicenseWizard;

public class LicenseUIKeys
{
  public string numericKey;
  public bool backSpace;
}
