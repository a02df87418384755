public class PlayerManager
{
	public PlayerManager(AvatarPlayer mainPlayer)
	{
	}
}
