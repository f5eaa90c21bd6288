/*
 * Filters key presses for numeric entry, accepting digits and backspace and rejecting everything
 * else.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

#nullable disable
namespace LicenseWizard;

public class ServerCodeHelper
{
  [return: MarshalAs(UnmanagedType.U1)]
  public bool GetNumericKeyPress(LicenseUIKeys keys, KeyPressEventArgs e)
  {
    keys.numericKey = "";
    keys.backSpace = false;
    bool isNumericKey = false;
    bool backSpace = false;
    char c = e.KeyChar;
    string numericKey;
    if (char.IsDigit(c))
    {
      numericKey = c.ToString();
    }
    else
      numericKey = "";
    if (char.IsControl(c))
      backSpace = c == '\b';
    // For '7' the keys get "7" and true is returned; for '\b' they get "" plus backSpace true. For
    // 'a' the keys stay cleared and false is returned.
    if (numericKey != "" || backSpace)
    {
      isNumericKey = true;
      keys.numericKey = numericKey;
      keys.backSpace = backSpace;
    }
    return isNumericKey;
  }
}
