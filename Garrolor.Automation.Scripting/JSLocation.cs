namespace Garrolor.Automation.Scripting;

// ReSharper disable InconsistentNaming

// JS can't use this dotnet type and will display an empty object in JS so we add it here 
// so it can be used in 'location().pathname'
public readonly struct JSLocation {

  /// <summary>
  /// Holds only the path, which scripts read through pathname.
  /// </summary>
  public JSLocation(string path) {
    pathname = path;
  }

  public string pathname { get; }
}
