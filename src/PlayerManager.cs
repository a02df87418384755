/// <summary>
/// The players at the table by seat: 0 the main player, 1 and 2 the others.
/// </summary>
public class PlayerManager
{
	private Player[] mPlayers = new Player[3];

	public PlayerManager(AvatarPlayer mainPlayer)
	{
		mPlayers[0] = mainPlayer;
		mPlayers[1] = new Player();
		mPlayers[2] = new Player();
	}

	public Player GetPlayer(int seat)
	{
		return mPlayers[seat];
	}

	/// <summary>The player with this id, null when no seat has it.</summary>
	public Player this[uint playerId]
	{
		get
		{
			for(int i = 0; i < mPlayers.Length; ++i)
			{
				if(mPlayers[i].PlayerID == playerId)
					return mPlayers[i];
			}
			return null;
		}
	}
}
