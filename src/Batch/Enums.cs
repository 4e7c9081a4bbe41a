/*
 * Enumerations for Batch results (why a redemption or restore failed, and finer code error
 * detail), plus notification type values for iOS and Android.
 */
namespace Batch {

	public enum FailReason {
		NETWORK_ERROR,
		INVALID_API_KEY,
		DEACTIVATED_API_KEY,
		INVALID_CODE,
		UNEXPECTED_ERROR,
		MISMATCH_CONDITIONS
	}

	public enum CodeErrorInfoType {
		OFFER_PAUSED,
		OFFER_ALREADY_ACQUIRED,
		ALREADY_CONSUMED,
		OFFER_CAPPED,
		OFFER_EXPIRED,
		UNKNOWN_CODE,
		MISSING_CONDITIONS,
		OFFER_UNSUPPORTED,
		OFFER_NOT_STARTED,
		USER_NOT_TARGETED,
		SERVER_ERROR
	}

	/// <summary>
	/// The values in both notification enums are powers of two, so they combine as flags, e.g.
	/// Badge | Alert = 5.
	/// </summary>
	public enum IOSNotificationType {
		None = 0,
		Badge = 1,
		Sound = 2,
		Alert = 4
	}

	public enum AndroidNotificationType {
		None = 0,
		Sound = 1,
		Vibrate = 2,
		Lights = 4,
		Alert = 8
	}

	[System.Obsolete("Batch Ads has been discontinued")]
	public enum AdsError {
		NETWORK_ERROR,
		NO_AD_AVAILABLE,
		UNKNOWN_PLACEMENT,
		UNEXPECTED_ERROR
	}
}
