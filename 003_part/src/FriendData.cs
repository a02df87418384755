public class FriendData
{
}
