/*
 * Reads or writes one file under a root path shared by all instances, in the mode chosen at Open.
 * Integers and bools take four bytes in machine byte order. Strings are an int byte count followed
 * by UTF-8 bytes, so values must be read back in the order they were written. Each write method
 * does nothing unless the file is open for writing, and each read method does nothing unless it is
 * open for reading.
 */
using System.IO;

public class StreamFile
{
    private int mOffset = 0;
    private FileStream mFileStream = null;

    /// <summary>
    /// Joined to names by plain concatenation, so it must end with a separator when one is needed.
    /// </summary>
    private static string mPath;

    private string mMode = "";

    ~StreamFile()
    {
        Close();
    }

	public StreamFile()
	{	
	}

    public static void SetRootPath(string path)
    {
        mPath = path;
    }

    public bool HasFile(string name)
    {
        FileInfo info = new FileInfo(mPath + name);
        return info.Exists;
    }

    public bool CreateFile(string name)
    {
        FileInfo info = new FileInfo(mPath + name);
        if (!info.Exists)
        {
            FileStream fs = info.Create();
            if (fs == null)
            {
                return false;
            }
            fs.Close();
            fs.Dispose();
            fs = null;
        }
        // True both when the file already existed and when it was just created.
        return true;
    }

    public bool Open(string name, string mode)
    { 
        if(mFileStream != null)
        {
            Close();
        }

        FileInfo info = new FileInfo(mPath + name);
        if(!info.Exists)
        {
            return false;
        }

        // "w" truncates the file to empty; any mode other than "r" or "w" leaves no stream, so
        // Open returns false.
        if(mode == "r")
        {
            mFileStream = info.OpenRead();
        }
        else if(mode == "w")
        {
            mFileStream =  info.Open(FileMode.Truncate, FileAccess.Write);
        }
        
        if(mFileStream == null)
        {
            return false;
        }

        mMode = mode;
        mOffset = 0;
        return true;
    }

    public void Write(byte[] bytes)
    {
        if(mMode != "w")
        {
            return;
        }
        mFileStream.Write(bytes, 0, bytes.Length);
        mOffset += bytes.Length;
    }

    public void Write(bool bl)
    {
        if (mMode != "w")
        {
            return;
        }
        int value = bl ? 1 : 0;
        Write(value);
    }

    public void Write( int n )
    {
        byte[]  bytes = System.BitConverter.GetBytes(n);
        Write(bytes);
    }

    public void Write( uint un )
    {
        byte[]  bytes = System.BitConverter.GetBytes(un);
        Write(bytes);
    }

    public void Write(string str)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(str);
        Write(bytes.Length);
        // "ab" is written as 4 length bytes followed by 2 data bytes.
        Write(bytes);
    }

    public void Read(byte[] bytes)
    {
        if (mMode != "r")
        {
            return;
        }

        mFileStream.Read(bytes, 0, bytes.Length);
        mOffset += bytes.Length;
    }

    public void Read( out bool bl)
    {
        int value = 0;
        Read(out value);
        // Only a stored 1 reads as true; any other value gives false.
        bl = (value == 1);
    }

    public void Read(out int n)
    {
        byte[] bytes = new byte[4];

        Read(bytes);

        // Outside read mode the array stays zeroed, so this yields 0.
        n = System.BitConverter.ToInt32(bytes, 0);

    }

    public void Read(out uint un)
    {
        byte[] bytes = new byte[4];

        Read(bytes);

        un = System.BitConverter.ToUInt32(bytes, 0);
    }

    public void Read(out string str)
    {
        int len = 0;
        Read(out len);
        byte[] bytes = new byte[len];
        Read(bytes);

        str = System.Text.Encoding.UTF8.GetString(bytes);
    }
    
    public void Close()
    {
        if (mFileStream != null)
        {
            mFileStream.Close();
            mFileStream.Dispose();
            mFileStream = null;
        }
    }
}
