/// <summary>
/// Holds the multiplayer service that MyGooglePlay hands to Google Play as its invitation handler;
/// DORVANEX sets it.
/// </summary>
public class BCG
{
	public static MyGPMultiplayer iMyGPMultiplayer;
}
