// Stand-in for Google Play Games' client configuration and multiplayer invitation types: the
// configuration only keeps the invitation handler the game hands it.
using System;

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
		public string InvitationId { get; private set; }
		public string InviterName { get; private set; }

		public Invitation(string invitationId, string inviterName)
		{
			InvitationId = invitationId;
			InviterName = inviterName;
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public delegate void InvitationReceivedDelegate(Multiplayer.Invitation invitation, bool shouldAutoAccept);

	public class PlayGamesClientConfiguration
	{
		public InvitationReceivedDelegate InvitationDelegate { get; private set; }

		PlayGamesClientConfiguration(InvitationReceivedDelegate invitationDelegate)
		{
			InvitationDelegate = invitationDelegate;
		}

		public class Builder
		{
			InvitationReceivedDelegate invitationDelegate;

			public Builder WithInvitationDelegate(InvitationReceivedDelegate handler)
			{
				invitationDelegate = handler;
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration(invitationDelegate);
			}
		}
	}
}
