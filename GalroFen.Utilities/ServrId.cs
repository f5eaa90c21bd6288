/*
 * Holds a server name, license file folder, dongle number and dongle type together.
 */
namespace GalroFen.Utilities;

public struct ServrId {
	public string serverName;
	public string licenseFileFolder;
	public uint dongleNumber;
	public int dongleType;
}
