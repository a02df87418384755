public class AvatarPlayer
{
}
