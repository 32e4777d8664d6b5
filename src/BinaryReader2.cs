/*
 * Reads integers by taking raw bytes through ReadBytes and converting them with BitConverter, so
 * the byte order follows the running machine rather than the fixed little-endian order of the base
 * reader.
 */
using System;
using System.IO;

public class BinaryReader2 : BinaryReader
{
    private byte[] a16 = new byte[2];
    private byte[] a32 = new byte[4];
    private byte[] a64 = new byte[8];

    public BinaryReader2(Stream stream)
        : base(stream)
    {
    }

    /// <summary>
    /// Near the end of the stream, ReadBytes can return fewer than four bytes, and BitConverter
    /// then throws.
    /// </summary>
    public override int ReadInt32()
    {
        a32 = base.ReadBytes(4);
        int value = BitConverter.ToInt32(a32, 0);
        return value;
    }

    public override short ReadInt16()
    {
        a16 = base.ReadBytes(2);
        short value = BitConverter.ToInt16(a16, 0);
        return value;
    }

    public override Int64 ReadInt64()
    {
        a64 = base.ReadBytes(8);
        Int64 value = BitConverter.ToInt64(a64, 0);
        return value;
    }

    private void printLog(byte[] ba, string value)
    {
        string hexString = string.Empty;
        foreach (byte b in ba)
        {
            hexString += b + ",";
        }
        UnityEngine.Debug.Log(hexString + " => " + BitConverter.ToString(ba) + " => " + value);
    }
}
