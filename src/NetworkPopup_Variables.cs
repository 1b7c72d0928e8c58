public static class NetworkPopup_Variables
{
	// The popup showed once this launch: the next menu start does not ask the server again.
	public static bool didDisplayAd;
}
