/*
 * Serializes values into a growable byte buffer owned by a single shared instance, and hands out
 * the written bytes through PitchData. Each Write appends at the current position and first grows
 * the buffer when needed. PitchData copies out what was written and rewinds, so the next message
 * starts at zero.
 */
using System;

public class ByteWriteStream : ByteStream
{
    private static ByteWriteStream msInstance = null;

    private ByteWriteStream()
    {
        mData = new byte[1024];
        mPos = 0;
    }

    public static ByteWriteStream Instance
    {
        get
        {
            if (null == msInstance)
            {
                msInstance = new ByteWriteStream();
            }
            return msInstance;
        }
    }

    private void CheckLength(int addLen)
    {
        if (addLen + mPos > mData.Length)
        {
            // Grows to exactly the size needed, with no slack, and keeps the first mPos bytes.
            byte[] tmp = new byte[addLen + mPos];
            Array.Copy(mData, tmp, mPos);
            mData = tmp;
        }
    }

    public byte[] PitchData()
    {
        byte[] tmp = new byte[mPos];

        Array.Copy(mData,0, tmp,0,mPos);

        mPos = 0;

        return tmp;
    }

    public void Write(UInt32 value)
    {
        Write(BitConverter.GetBytes(value));
    }

    public void Write(int value)
    {
        Write(BitConverter.GetBytes(value));
    }

    public void Write(string str)
    {
        UInt32 len =(UInt32)str.Length;
        Write(len);

        for(int i = 0; i < str.Length; ++ i)
        {
            Write(BitConverter.GetBytes(str[i]));
        }
    }

    private void Write(byte[] bytes)
    {
        int len = bytes.Length;
        CheckLength(len);
        Array.Copy(bytes, 0, mData, mPos, len);
        mPos += len;
    }
}
