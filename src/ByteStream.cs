/// <summary>
/// Holds the byte buffer and current position that both stream subclasses share.
/// </summary>
public class ByteStream
{
    protected byte[] mData;
    protected int mPos = 0;
}
