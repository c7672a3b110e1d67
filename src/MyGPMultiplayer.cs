using UnityEngine;
using GooglePlayGames.BasicApi.Multiplayer;

/// <summary>
/// Receives Google Play multiplayer invitations; for now it only logs them.
/// </summary>
public class MyGPMultiplayer : MonoBehaviour
{
	public void OnInvitationReceived(Invitation invitation, bool shouldAutoAccept)
	{
		MyTools.Log("Invitation received: " + invitation + " Auto accept: " + shouldAutoAccept);
	}
}
