/*
 * Reads typed values out of a byte buffer held in a MemoryStream, and exposes a BinaryWriter over
 * the same stream for writing. Fixed-size reads take bytes at the current position, convert them
 * with BitConverter in little-endian order and byte-swap when NetEndian.IsBigEndian is true.
 * Variable-size reads either take a given length or first read an Int32 length prefix, and
 * CheckLength rejects any length larger than the bytes left. Pop overloads return the instance so
 * reads can be chained, while the Read methods return the value directly.
 */
using UnityEngine; 
using System;
using System.IO;
using System.Text;

public class CIn
{
    private MemoryStream _stream;
    private BinaryWriter _writer;
    /// <summary>
    /// Scratch buffer sized for the largest fixed-size value, which is 8 bytes; it is shared by
    /// every fixed-size read.
    /// </summary>
    private byte[] _abyPopTemp = new byte[8];

    /// <summary>
    /// String 인코딩 방식입니다. 기본값은 UTF-8 입니다.
    /// </summary>
    private Encoding _encoder = System.Text.Encoding.GetEncoding("utf-8"); 

    public int Seek
    {
        get { return (int)_stream.Position; }
    }

    public int Length
    {
        get { return (int)_stream.Length; }
    }

    public CIn()
    {
        _stream = new MemoryStream();
        _writer = new BinaryWriter(_stream);
    }

    /// <summary>
    /// Copies the data and rewinds to 0, so reads start at the first byte.
    /// </summary>
    public CIn(byte[] abyData)
    {
        int iBuffSize = abyData.Length;
        _stream = new MemoryStream(iBuffSize);
        _writer = new BinaryWriter(_stream);
        _stream.Write(abyData, 0, iBuffSize);
        _stream.Position = 0;
    }

    /// <summary>
    /// Copies the first iBuffSize bytes and leaves the position at the end, ready for appending
    /// through writer rather than reading. For example, with iBuffSize 6 the position is 6, and a
    /// read would find no bytes left.
    /// </summary>
    public CIn(byte[] abyData, int iBuffSize)
    {
        _stream = new MemoryStream(iBuffSize);
        _writer = new BinaryWriter(_stream);
        _stream.Write(abyData, 0, iBuffSize);
        _stream.Position = iBuffSize;
    }

    public BinaryWriter writer
    {
        get { return _writer; }
    }

    /// <summary>
    /// Overwrites from offset 0 and rewinds. If the new data is shorter than the old content, the
    /// old bytes past it remain and Length does not shrink.
    /// </summary>
    public void SetBuffer(byte[] abyData)
    {
        int iBuffSize = abyData.Length;
        _stream.Position = 0;
        _stream.Write(abyData, 0, iBuffSize);
        _stream.Position = 0;
    }

    public void SetEncoder(Encoding encoding)
    {
        _encoder = encoding;
    }

    public bool IsValid()
    {
        return true;
    }

    public void ResetSeek()
    {
        _stream.Position = 0;
    }

    /// <summary>
    /// At end of stream ReadByte returns -1, which this cast turns into 255.
    /// </summary>
    public CIn Pop(out Byte arg) { arg = (Byte)_stream.ReadByte(); return this; }
    /// <summary>
    /// The fixed-size Pop overloads don't call CheckLength.
    /// </summary>
    public CIn Pop(out Int16 arg) { _stream.Read(_abyPopTemp, 0, 2); arg = BitConverter.ToInt16(_abyPopTemp, 0);if (NetEndian.IsBigEndian) arg = NetEndian.SwapInt16(arg); return this; }
    public CIn Pop(out Int32 arg) { _stream.Read(_abyPopTemp, 0, 4); arg = BitConverter.ToInt32(_abyPopTemp, 0);if (NetEndian.IsBigEndian) arg = NetEndian.SwapInt32(arg); return this; }
    public CIn Pop(out Int64 arg) { _stream.Read(_abyPopTemp, 0, 8); arg = BitConverter.ToInt64(_abyPopTemp, 0);if (NetEndian.IsBigEndian) arg = NetEndian.SwapInt64(arg); return this; }
    public CIn Pop(out UInt16 arg) { _stream.Read(_abyPopTemp, 0, 2); arg = BitConverter.ToUInt16(_abyPopTemp, 0);if (NetEndian.IsBigEndian) arg = NetEndian.SwapUInt16(arg); return this; }
    public CIn Pop(out UInt32 arg) { _stream.Read(_abyPopTemp, 0, 4); arg = BitConverter.ToUInt32(_abyPopTemp, 0);if (NetEndian.IsBigEndian) arg = NetEndian.SwapUInt32(arg); return this; }
    public CIn Pop(out UInt64 arg) { _stream.Read(_abyPopTemp, 0, 8); arg = BitConverter.ToUInt64(_abyPopTemp, 0);if (NetEndian.IsBigEndian) arg = NetEndian.SwapUInt64(arg); return this; }
    /// <summary>
    /// Any nonzero byte reads as true.
    /// </summary>
    public CIn Pop(out bool arg) { _abyPopTemp[0] = (byte)_stream.ReadByte(); arg = BitConverter.ToBoolean(_abyPopTemp, 0); return this; }

    /// <summary>
    /// Reversing the converted float's bytes is the same as swapping the four wire bytes before
    /// conversion.
    /// </summary>
    public CIn Pop(out float arg) { _stream.Read(_abyPopTemp, 0, 4); arg = BitConverter.ToSingle(_abyPopTemp, 0); if (NetEndian.IsBigEndian) { byte[] tempArray = BitConverter.GetBytes(arg); Array.Reverse(tempArray); arg = BitConverter.ToSingle(tempArray, 0); }return this; }
    public CIn Pop(out double arg) { _stream.Read(_abyPopTemp, 0, 8); arg = BitConverter.ToDouble(_abyPopTemp, 0); if (NetEndian.IsBigEndian) { byte[] tempArray = BitConverter.GetBytes(arg); Array.Reverse(tempArray); arg = BitConverter.ToDouble(tempArray, 0); } return this; }
    /// <summary>
    /// Reads an Int32 length prefix, then that many bytes; a length beyond what remains throws
    /// EndOfStreamException.
    /// </summary>
    public CIn Pop(out byte[] arg) { int iLength; Pop(out iLength); CheckLength(iLength); arg = new byte[iLength]; _stream.Read(arg, 0, iLength); return this; }
    public CIn Pop(int iLength, out byte[] arg) { CheckLength(iLength); arg = new byte[iLength]; _stream.Read(arg, 0, iLength); return this; }
    public CIn Pop(out int iLength, out byte[] arg) { Pop(out iLength); CheckLength(iLength); arg = new byte[iLength]; _stream.Read(arg, 0, iLength); return this; }
    public CIn Pop(UInt32 iLength, out byte[] arg) { CheckLength(iLength); arg = new byte[iLength]; _stream.Read(arg, 0, (int)iLength); return this; }
    public CIn Pop(out uint iLength, out byte[] arg) { Pop(out iLength); CheckLength(iLength); arg = new byte[iLength]; _stream.Read(arg, 0, (int)iLength); return this; }

    /// <summary>
    /// Block-copies raw bytes into chars, two bytes per char in platform byte order, with no text
    /// decoding. For example, 5 bytes give 3 chars, and the last char's second byte is zero.
    /// </summary>
    public CIn Pop(out char[] arg) { int iLength; Pop(out iLength); CheckLength(iLength); byte[] byteTemp = new byte[iLength]; arg = new char[(iLength + 1) / 2]; _stream.Read(byteTemp, 0, iLength); Buffer.BlockCopy(byteTemp, 0, arg, 0, iLength); return this; }
    public CIn Pop(int iLength, out char[] arg) { CheckLength(iLength); byte[] byteTemp = new byte[iLength]; arg = new char[(iLength + 1) / 2]; _stream.Read(byteTemp, 0, iLength); Buffer.BlockCopy(byteTemp, 0, arg, 0, iLength); return this; }
    public CIn Pop(out int iLength, out char[] arg) { Pop(out iLength); CheckLength(iLength); byte[] byteTemp = new byte[iLength]; arg = new char[(iLength + 1) / 2]; _stream.Read(byteTemp, 0, iLength); Buffer.BlockCopy(byteTemp, 0, arg, 0, iLength); return this; }

    /// <summary>
    /// Takes a long so the UInt32 overloads are checked without wrapping. For example, with Length
    /// 10 and Position 4, a length of 6 passes and 7 throws.
    /// </summary>
    private void CheckLength(long iLength)
    {
        if (iLength < 0 || iLength > _stream.Length - _stream.Position)
            throw new EndOfStreamException("Invalid length " + iLength);
    }

    /// <summary>
    /// Reads an Int32 byte count, not a char count, and then the bytes. They are decoded with
    /// _encoder, or as big-endian UTF-16 that throws on invalid bytes when NetEndian.IsBigEndian is
    /// true.
    /// </summary>
    public CIn Pop(out string arg)
    {
        int iLength = 0;

        Pop(out iLength);
        CheckLength(iLength);

        byte[] byteTemp = new byte[iLength];
        _stream.Read(byteTemp, 0, iLength);

        if (NetEndian.IsBigEndian)
        {
            Encoding unicodeEncoding = new UnicodeEncoding(true, true, true);
            arg = unicodeEncoding.GetString(byteTemp, 0, iLength);
        }
        else
        {
            arg = _encoder.GetString(byteTemp, 0, iLength);
        }

        return this;
    }

    /// <summary>
    /// The Read methods below mirror the matching Pop overloads, with the same byte order and
    /// length rules.
    /// </summary>
    public byte ReadByte()
    {
        return (Byte)_stream.ReadByte();
    }

    public short ReadShort()
    {
        _stream.Read(_abyPopTemp, 0, 2);
        Int16 iTemp = BitConverter.ToInt16(_abyPopTemp, 0);
        if (NetEndian.IsBigEndian) 
            iTemp = NetEndian.SwapInt16(iTemp);
        return iTemp;
    }

    public int ReadInt()
    {
        _stream.Read(_abyPopTemp, 0, 4);
        Int32 iTemp = BitConverter.ToInt32(_abyPopTemp, 0);
        if (NetEndian.IsBigEndian)
            iTemp = NetEndian.SwapInt32(iTemp);
        return iTemp;
    }

    public long ReadInt64()
    {
        _stream.Read(_abyPopTemp, 0, 8);
        Int64 iTemp = BitConverter.ToInt64(_abyPopTemp, 0);
        if (NetEndian.IsBigEndian)
            iTemp = NetEndian.SwapInt64(iTemp);
        return iTemp;
    }

    public ushort ReadUshort()
    {
        _stream.Read(_abyPopTemp, 0, 2);
        UInt16 iTemp = BitConverter.ToUInt16(_abyPopTemp, 0);
        if (NetEndian.IsBigEndian)
            iTemp = NetEndian.SwapUInt16(iTemp);
        return iTemp;
    }

    public uint ReadUint()
    {
        _stream.Read(_abyPopTemp, 0, 4);
        UInt32 iTemp = BitConverter.ToUInt32(_abyPopTemp, 0);
        if (NetEndian.IsBigEndian)
            iTemp = NetEndian.SwapUInt32(iTemp);
        return iTemp;
    }

    public ulong ReadUint64()
    {
        _stream.Read(_abyPopTemp, 0, 8);
        UInt64 iTemp = BitConverter.ToUInt64(_abyPopTemp, 0);
        if (NetEndian.IsBigEndian) 
            iTemp = NetEndian.SwapUInt64(iTemp);
        return iTemp;
    }

    public bool ReadBool()
    {
        _abyPopTemp[0] = (byte)_stream.ReadByte(); 
        bool iTemp = BitConverter.ToBoolean(_abyPopTemp, 0);
        return iTemp;
    }

    public float ReadFloat() { 
        _stream.Read(_abyPopTemp, 0, 4);
        Single iTemp = BitConverter.ToSingle(_abyPopTemp, 0);

        if (NetEndian.IsBigEndian) 
        {
            byte[] tempArray = BitConverter.GetBytes(iTemp);
            Array.Reverse(tempArray);
            iTemp = BitConverter.ToSingle(tempArray, 0);
        }
        return iTemp; 
    }
    public double ReadDouble()
    {
        _stream.Read(_abyPopTemp, 0, 8);
        Double iTemp = BitConverter.ToDouble(_abyPopTemp, 0);
        if (NetEndian.IsBigEndian)
        {
            byte[] tempArray = BitConverter.GetBytes(iTemp);
            Array.Reverse(tempArray);
            iTemp = BitConverter.ToDouble(tempArray, 0);
        }
        return iTemp;
    }
    public byte[] ReadBytes(int iLength) 
    { 
        CheckLength(iLength);
        byte[] temp = new byte[iLength]; 
        _stream.Read(temp, 0, iLength); 
        return temp; 
    }

    public char[] ReadChars(int iLength) 
    {
        CheckLength(iLength);
        byte[] byteTemp = new byte[iLength];
        char[] temp = new char[(iLength + 1) / 2];
        _stream.Read(byteTemp, 0, iLength);
        Buffer.BlockCopy(byteTemp, 0, temp, 0, iLength); 
        return temp; 
    }

    /// <summary>
    /// Unlike Pop(out string), any failure, including a length that fails CheckLength, is logged
    /// with the length and returns an empty string instead of throwing.
    /// </summary>
    public string ReadString(int iLength) { 
        string iTemp = string.Empty; 

        try
        {

            CheckLength(iLength);
            byte[] byteTemp = new byte[iLength];
            _stream.Read(byteTemp, 0, iLength);

            if (NetEndian.IsBigEndian)
            {
                Encoding unicodeEncoding = new UnicodeEncoding(true, true, true);
                iTemp = unicodeEncoding.GetString(byteTemp, 0, iLength);
            }
            else
            {
                iTemp = _encoder.GetString(byteTemp, 0, iLength);
            }

        }
        catch (Exception e)
        {
            Debug2.Log(e.ToString() + iLength);
        }
        return iTemp; 
    }
}
