/*
 * Defines an enumeration of application launch types, with one value, zero.
 */
namespace GalroFen.Utilities {
	public class ClsExecManaged {
		public ClsExecManaged() {
		}

		public enum LaunchAppType {
			FILEID_APP_LICENSEUPDATE = 0
		}
	}
}
