using System.Runtime.InteropServices;
using System.Windows.Forms;

#nullable disable
namespace LicenseWizard;

public class ServerCodeHelper
{
  /// <summary>
  /// Both fields are reset on every call. Returns true only for a digit or backspace: '7' gives "7"
  /// and false, '\b' gives "" and true, and 'a' returns false. char.IsDigit also accepts non-ASCII
  /// decimal digits.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public bool GetNumericKeyPress(LicenseUIKeys keys, KeyPressEventArgs e)
  {
    bool flag = true;
    keys.numericKey = "";
    keys.backSpace = false;
    bool flag2 = false;
    bool flag3 = false;
    char c = e.KeyChar;
    string empty2;
    if (char.IsDigit(c))
    {
      char ch = c;
      empty2 = ch.ToString();
    }
    else
      empty2 = "";
    if (char.IsControl(c))
      flag3 = c == '\b';
    if (empty2 != "" || flag3 == flag)
    {
      flag2 = true;
      keys.numericKey = empty2;
      keys.backSpace = flag3;
    }
    return flag2;
  }
}
