/*
 * Reads values back from a byte array in the format ByteWriteStream writes, and moves a shared
 * position forward after each read. Integers take four bytes in the machine's byte order.
 */
using System;

public class ByteReadStream : ByteStream
{
    private static ByteReadStream msInstance = null;

    private int mLength = 0;

    private ByteReadStream() { }

    public static ByteReadStream Instance
    {
        get
        {
            if (msInstance == null)
            {
                msInstance = new ByteReadStream();
            }

            return msInstance;
        }
    }

    public void SetReadData(byte[] pData)
    {
        mData = pData;
        // Resetting to zero lets the one shared instance decode a new buffer.
        mPos = 0;
        mLength = mData.Length;
    }

    public void Read(out UInt32 value)
    {
        value = BitConverter.ToUInt32(mData, mPos);
        mPos += 4;
    }

    public void Read(out int value)
    {
        value = BitConverter.ToInt32(mData, mPos);
        mPos += 4;
    }

    public void Read(out string str)
    {
        str = "";
        UInt32 len = 0;
        Read(out len);
        // A count of 3 uses 4 header bytes plus 3 × 2 char bytes.
        for (int i = 0; i < len; ++i)
        {
            str += BitConverter.ToChar(mData, mPos);
            mPos += 2;
        }
    }
}
