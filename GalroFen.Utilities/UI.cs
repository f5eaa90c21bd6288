/*
 * Names expiry and grace-period message kinds, numbered zero through six in declared order.
 */
namespace GalroFen.Utilities;

public struct UI {
	public enum Message {
		ExpiresSoon = 0,
		ExpiresTomorrow,
		ExpiresToday,
		ExpiresMessage,
		Expired,
		GracePeriod,
		GracePeriodMessage,
	}
}
