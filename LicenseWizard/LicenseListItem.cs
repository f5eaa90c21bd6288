/*
 * Holds one row of license data, a name, a code and a total, as Bindable properties so a bound
 * grid can show them.
 */
using System.ComponentModel;

#nullable disable
namespace LicenseWizard;

public class LicenseListItem
{
  private string _Name;
  private string _Code;
  private int _Total;

  [Bindable(true)]
  public string Name
  {
    get => this._Name;
    set => this._Name = value;
  }

  [Bindable(true)]
  public string Code
  {
    get => this._Code;
    set => this._Code = value;
  }

  [Bindable(true)]
  public int Total
  {
    get => this._Total;
    set => this._Total = value;
  }
}
