/*
 * Copies a struct to and from raw bytes through a temporary unmanaged block, using each struct's
 * marshaling layout.
 */
using System;
using System.Runtime.InteropServices;

namespace NetWork
{
    public class StructConvert
    {
        static byte _fillChar = 0;

        public static byte[] StructToBytes(object structobj, out int size)
        {
            size = Marshal.SizeOf(structobj);
            byte[] datas = new byte[size];
            IntPtr structPtr = Marshal.AllocHGlobal(size);

            // false, because the freshly allocated block holds no earlier structure to free.
            Marshal.StructureToPtr(structobj, structPtr, false);
            Marshal.Copy(structPtr, datas, 0, size);
            Marshal.FreeHGlobal(structPtr);
            return datas;
        }

        public static object ByteToStruct(byte[] bytes, Type type)
        {
            int size = Marshal.SizeOf(type);
            // Too few bytes yields null; extra bytes past the struct's size are ignored.
            if (size > bytes.Length) return null;

            IntPtr structPtr = Marshal.AllocHGlobal(size);
            Marshal.Copy(bytes, 0, structPtr, size);
            object obj = Marshal.PtrToStructure(structPtr, type);
            Marshal.FreeHGlobal(structPtr);

            return obj;
        }
    }
}
