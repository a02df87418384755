public class GlobalMsgData
{
}
