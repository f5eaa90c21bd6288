namespace LicenseWizard
{
  /// <summary>
  /// How a licence of the configure page's tree is shown, one value per chosen state. The names
  /// avoid the C# keywords.
  /// </summary>
  public enum LicenseState
  {
    unchecked1,
    checked1,
    reseller
  }

  /// <summary>
  /// One licence of the server in the configure page's tree. chosenState: 0 not taken, 1 taken
  /// as not my reseller licence, 2 taken as my reseller licence.
  /// </summary>
  public class TreeLicense
  {
    public string code;
    public string name;
    public string parent;
    public bool toggleable;
    public bool inTree;
    public int chosenState;
    public LicenseState displayedState;
    public LicenseState originalState;
  }
}
