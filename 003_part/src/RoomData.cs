public class RoomData
{
}
