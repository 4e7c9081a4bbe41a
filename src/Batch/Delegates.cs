/*
 * Callback signatures for Batch events: automatic offers, redeeming a typed code or a code found
 * in a URL, restoring features, and interstitial placements. Failure callbacks receive a
 * FailReason, and code failures also receive a CodeErrorInfo. Two placement delegates are marked
 * obsolete.
 */
namespace Batch {

	public delegate void RedeemAutomaticOfferHandler(Offer offer);

	public delegate void RedeemCodeSuccessHandler(string code, Offer offer);

	public delegate void RedeemCodeFailedHandler(string code, FailReason reason, CodeErrorInfo infos);

	public delegate void RedeemURLCodeFoundHandler(string code);

	public delegate void RedeemURLSuccessHandler(string code, Offer offer);

	public delegate void RedeemURLFailedHandler(string code, FailReason reason, CodeErrorInfo infos);

	public delegate void RestoreSuccessHandler(System.Collections.Generic.List<Feature> features);

	public delegate void RestoreFailedHandler(FailReason reason);

	public delegate void InterstitialReadyHandler(string placement);

	[System.Obsolete("Use InterstitialReadyHandler")]
	public delegate void AdAvailableForPlacementHandler(string placement);

	public delegate void FailedToLoadInterstitialHandler(string placement);

	[System.Obsolete("Use FailedToLoadInterstitialForPlacementHandler")]
	public delegate void FailedToLoadAdForPlacementHandler(string placement);
}
