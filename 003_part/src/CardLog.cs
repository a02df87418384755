public class CardLog
{
}
