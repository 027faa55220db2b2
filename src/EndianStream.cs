using System;
using System.Linq;
using System.Text;
using System.IO;

/// <summary>
/// Stream wrapper that adds fixed-width reads and writes in a chosen byte order and passes every
/// plain Stream member to the wrapped stream. The wrapper owns that stream and closes it on
/// dispose.
/// </summary>
public class EndianStream : Stream
{
    private Stream baseStream;
    private Endianness endianness;

    /// <summary>
    /// Defaults to the host byte order, so no bytes are reversed unless Big is chosen on a
    /// little-endian host.
    /// </summary>
    public EndianStream(Stream stream) : this(stream, (BitConverter.IsLittleEndian ? Endianness.Little : Endianness.Big))
    {
    }

    public EndianStream(Stream stream, Endianness endianness)
    {
        if (stream == null)
        {
            throw new ArgumentNullException("stream");
        }

        this.baseStream = stream;
        this.endianness = endianness;
    }

    /// <summary>
    /// The wrapped stream is closed only on explicit disposal, but the reference is dropped either
    /// way, so any later call on this instance throws NullReferenceException.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        try
        {
            if (disposing && this.baseStream != null)
            {
                this.baseStream.Close();
            }
        }
        finally
        {
            this.baseStream = null;
            base.Dispose(disposing);
        }
    }

    public override void Flush()
    {
        this.baseStream.Flush();
    }

    /// <summary>
    /// Needs a seekable stream, since it steps Position back one byte after reading. At the end of
    /// the stream it returns -1 and Position stays.
    /// </summary>
    public int PeekChar()
    {
        int result = baseStream.ReadByte();
        baseStream.Position -= result == -1 ? 0 : 1;
        return result;
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        return this.baseStream.Read(buffer, offset, count);
    }

    /// <summary>
    /// Any nonzero byte reads as true.
    /// </summary>
    public bool ReadBoolean()
    {
        return Convert.ToBoolean(baseStream.ReadByte());
    }

    /// <summary>
    /// Reads until all count bytes are in; a stream that ends first throws EndOfStreamException.
    /// The fixed-width reads below do the same.
    /// </summary>
    public byte[] ReadBytes(int count)
    {
        byte[] result = new byte[count];
        baseStream.ReadExactly(result, 0, count);
        return result;
    }

    public sbyte ReadSByte()
    {
        return (sbyte)baseStream.ReadByte();
    }

    public char ReadChar()
    {
        return Convert.ToChar(baseStream.ReadByte());
    }

    public char[] ReadChars(int count)
    {
        char[] result = new char[count];
        for (int i = 0; i < count; i++)
        {
            result[i] = Convert.ToChar(baseStream.ReadByte());
        }
        return result;
    }

    /// <summary>
    /// Doubles and singles use host byte order; the Endianness setting does not apply to them.
    /// </summary>
    public double ReadDouble()
    {
        byte[] a = new byte[8];
        baseStream.ReadExactly(a, 0, 8);
        return BitConverter.ToDouble(a, 0);
    }

    public float ReadSingle()
    {
        byte[] a = new byte[4];
        baseStream.ReadExactly(a, 0, 4);
        return BitConverter.ToSingle(a, 0);
    }

    public short ReadInt16()
    {
        return this.ReadInt16(this.endianness);
    }

    /// <summary>
    /// BitConverter works in host order, so the reversal for Big assumes a little-endian host.
    /// There it turns the file's high-byte-first order into low-byte-first.
    /// </summary>
    public short ReadInt16(Endianness endianness)
    {
        byte[] a = new byte[2];
        baseStream.ReadExactly(a, 0, 2);
        if (endianness == Endianness.Big)
        {
            Array.Reverse(a, 0, 2);
        }
        return BitConverter.ToInt16(a, 0);
    }

    public ushort ReadUInt16()
    {
        return this.ReadUInt16(this.endianness);
    }

    public ushort ReadUInt16(Endianness endianness)
    {
        byte[] a = new byte[2];
        baseStream.ReadExactly(a, 0, 2);
        if (endianness == Endianness.Big)
        {
            Array.Reverse(a, 0, 2);
        }
        return BitConverter.ToUInt16(a, 0);
    }

    public int ReadInt24()
    {
        return this.ReadInt24(this.endianness);
    }

    /// <summary>
    /// In the Big case the three bytes land at indices 1 to 3, and the reversal moves them to 0 to
    /// 2 above a zero top byte. Bytes 01 02 03 give 0x010203, or 66051, and the result is never
    /// negative. In the Little case they land at indices 0 to 2.
    /// </summary>
    public int ReadInt24(Endianness endianness)
    {
        byte[] a = new byte[4];
        baseStream.ReadExactly(a, endianness == Endianness.Big ? 1 : 0, 3);
        if (endianness == Endianness.Big)
        {
            Array.Reverse(a, 0, 4);
        }
        return BitConverter.ToInt32(a, 0);
    }

    public int ReadInt32()
    {
        return this.ReadInt32(this.endianness);
    }

    public int ReadInt32(Endianness endianness)
    {
        byte[] a = new byte[4];
        baseStream.ReadExactly(a, 0, 4);
        if (endianness == Endianness.Big)
        {
            Array.Reverse(a, 0, 4);
        }
        return BitConverter.ToInt32(a, 0);
    }

    public uint ReadUInt32()
    {
        return this.ReadUInt32(this.endianness);
    }

    public uint ReadUInt32(Endianness endianness)
    {
        byte[] a = new byte[4];
        baseStream.ReadExactly(a, 0, 4);
        if (endianness == Endianness.Big)
        {
            Array.Reverse(a, 0, 4);
        }
        return BitConverter.ToUInt32(a, 0);
    }

    public long ReadInt40()
    {
        return this.ReadInt40(this.endianness);
    }

    /// <summary>
    /// In the Big case five bytes fill the last five of eight slots. After the reversal they are
    /// the low five bytes, with the top three zero. In the Little case they fill the first five.
    /// The 48- and 56-bit reads follow the same pattern.
    /// </summary>
    public long ReadInt40(Endianness endianness)
    {
        byte[] a = new byte[8];
        baseStream.ReadExactly(a, endianness == Endianness.Big ? 3 : 0, 5);
        if (endianness == Endianness.Big)
        {
            Array.Reverse(a, 0, 8);
        }
        return BitConverter.ToInt64(a, 0);
    }

    public long ReadInt48()
    {
        return this.ReadInt48(this.endianness);
    }

    public long ReadInt48(Endianness endianness)
    {
        byte[] a = new byte[8];
        baseStream.ReadExactly(a, endianness == Endianness.Big ? 2 : 0, 6);
        if (endianness == Endianness.Big)
        {
            Array.Reverse(a, 0, 8);
        }
        return BitConverter.ToInt64(a, 0);
    }

    public long ReadInt56()
    {
        return this.ReadInt56(this.endianness);
    }

    public long ReadInt56(Endianness endianness)
    {
        byte[] a = new byte[8];
        baseStream.ReadExactly(a, endianness == Endianness.Big ? 1 : 0, 7);
        if (endianness == Endianness.Big)
        {
            Array.Reverse(a, 0, 8);
        }
        return BitConverter.ToInt64(a, 0);
    }

    public long ReadInt64()
    {
        return this.ReadInt64(this.endianness);
    }

    public long ReadInt64(Endianness endianness)
    {
        byte[] a = new byte[8];
        baseStream.ReadExactly(a, 0, 8);
        if (endianness == Endianness.Big)
        {
            Array.Reverse(a, 0, 8);
        }
        return BitConverter.ToInt64(a, 0);
    }

    public ulong ReadUInt64()
    {
        return this.ReadUInt64(this.endianness);
    }

    public ulong ReadUInt64(Endianness endianness)
    {
        byte[] a = new byte[8];
        baseStream.ReadExactly(a, 0, 8);
        if (endianness == Endianness.Big)
        {
            Array.Reverse(a, 0, 8);
        }
        return BitConverter.ToUInt64(a, 0);
    }

    /// <summary>
    /// size counts characters. Bytes are decoded one at a time until that many characters are
    /// out, so no byte past the string is consumed. A surrogate pair counts as two, and one that
    /// starts at the last place is kept whole. A stream that ends first gives what was decoded.
    /// </summary>
    public string ReadEncodedString(int size, Encoding encoding)
    {
        if (encoding == null)
        {
            throw new ArgumentNullException("encoding");
        }
        Decoder decoder = encoding.GetDecoder();
        char[] a = new char[size + 1];
        int count = 0, b;
        while (count < size && (b = baseStream.ReadByte()) != -1)
        {
            count += decoder.GetChars(new byte[] { (byte)b }, 0, 1, a, count);
        }
        return new string(a, 0, count);
    }

    /// <summary>
    /// Reads up to a zero byte, which is consumed but not returned, and each byte becomes the char
    /// with the same code. If the stream ends first, ReadByte returns -1 and Convert.ToChar throws
    /// OverflowException.
    /// </summary>
    public string ReadCString()
    {
        string a = string.Empty;
        int tmp = -1;
        while ((tmp = baseStream.ReadByte()) != 0x00)
        {
            a += Convert.ToChar(tmp);
        }
        return a;
    }

    public override void SetLength(long value)
    {
        this.baseStream.SetLength(value);
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        return this.baseStream.Seek(offset, origin);
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        this.baseStream.Write(buffer, offset, count);
    }

    public void WriteBoolean(bool value)
    {
        baseStream.WriteByte(Convert.ToByte(value));
    }

    public void WriteSByte(sbyte value)
    {
        baseStream.WriteByte((byte)value);
    }

    public void WriteChar(char value)
    {
        baseStream.WriteByte(Convert.ToByte(value));
    }

    public void WriteDouble(double value)
    {
        byte[] a = BitConverter.GetBytes(value);
        baseStream.Write(a, 0, 8);
    }

    public void WriteSingle(float value)
    {
        byte[] a = BitConverter.GetBytes(value);
        baseStream.Write(a, 0, 4);
    }

    public void WriteInt16(short value)
    {
        this.WriteInt16(value, this.endianness);
    }

    public void WriteInt16(short value, Endianness endianness)
    {
        byte[] a = BitConverter.GetBytes(value);
        if (endianness == Endianness.Big)
        {
            Array.Reverse(a);
        }
        baseStream.Write(a, 0, 2);
    }

    public void WriteUInt16(ushort value)
    {
        this.WriteUInt16(value, this.endianness);
    }

    public void WriteUInt16(ushort value, Endianness endianness)
    {
        byte[] a = BitConverter.GetBytes(value);
        if (endianness == Endianness.Big)
        {
            Array.Reverse(a);
        }
        baseStream.Write(a, 0, 2);
    }

    public void WriteInt24(int value)
    {
        this.WriteInt24(value, this.endianness);
    }

    /// <summary>
    /// GetBytes fills four bytes, and in the Big case the reversal puts the dropped top byte at
    /// index 0. Writing indices 1 to 3 then emits the low three bytes high first, so 0x010203 is
    /// written as 01 02 03. In the Little case the low three bytes are written from index 0.
    /// </summary>
    public void WriteInt24(int value, Endianness endianness)
    {
        byte[] a = BitConverter.GetBytes(value);
        if (endianness == Endianness.Big)
        {
            Array.Reverse(a);
        }
        baseStream.Write(a, endianness == Endianness.Big ? 1 : 0, 3);
    }

    public void WriteInt32(int value)
    {
        this.WriteInt32(value, this.endianness);
    }

    public void WriteInt32(int value, Endianness endianness)
    {
        byte[] a = BitConverter.GetBytes(value);
        if (endianness == Endianness.Big)
        {
            Array.Reverse(a);
        }
        baseStream.Write(a, 0, 4);
    }

    public void WriteUInt32(uint value)
    {
        this.WriteUInt32(value, this.endianness);
    }

    public void WriteUInt32(uint value, Endianness endianness)
    {
        byte[] a = BitConverter.GetBytes(value);
        if (endianness == Endianness.Big)
        {
            Array.Reverse(a);
        }
        baseStream.Write(a, 0, 4);
    }

    public void WriteInt40(long value)
    {
        this.WriteInt40(value, this.endianness);
    }

    /// <summary>
    /// Same trimming for five bytes: after the Big reversal the top three bytes sit at indices 0 to
    /// 2 and are skipped. The 48- and 56-bit writes skip two and one. In the Little case the low
    /// bytes are written from index 0.
    /// </summary>
    public void WriteInt40(long value, Endianness endianness)
    {
        byte[] a = BitConverter.GetBytes(value);
        if (endianness == Endianness.Big)
        {
            Array.Reverse(a);
        }
        baseStream.Write(a, endianness == Endianness.Big ? 3 : 0, 5);
    }

    public void WriteInt48(long value)
    {
        this.WriteInt48(value, this.endianness);
    }

    public void WriteInt48(long value, Endianness endianness)
    {
        byte[] a = BitConverter.GetBytes(value);
        if (endianness == Endianness.Big)
        {
            Array.Reverse(a);
        }
        baseStream.Write(a, endianness == Endianness.Big ? 2 : 0, 6);
    }

    public void WriteInt56(long value)
    {
        this.WriteInt56(value, this.endianness);
    }

    public void WriteInt56(long value, Endianness endianness)
    {
        byte[] a = BitConverter.GetBytes(value);
        if (endianness == Endianness.Big)
        {
            Array.Reverse(a);
        }
        baseStream.Write(a, endianness == Endianness.Big ? 1 : 0, 7);
    }

    public void WriteInt64(long value)
    {
        this.WriteInt64(value, this.endianness);
    }

    public void WriteInt64(long value, Endianness endianness)
    {
        byte[] a = BitConverter.GetBytes(value);
        if (endianness == Endianness.Big)
        {
            Array.Reverse(a);
        }
        baseStream.Write(a, 0, 8);
    }

    public void WriteUInt64(ulong value)
    {
        this.WriteUInt64(value, this.endianness);
    }

    public void WriteUInt64(ulong value, Endianness endianness)
    {
        byte[] a = BitConverter.GetBytes(value);
        if (endianness == Endianness.Big)
        {
            Array.Reverse(a);
        }
        baseStream.Write(a, 0, 8);
    }

    /// <summary>
    /// An empty string is rejected like null. No length prefix or terminator is written, so the
    /// reader must know the byte count.
    /// </summary>
    public void WriteEncodedString(string value, Encoding encoding)
    {
        if (string.IsNullOrEmpty(value))
        {
            throw new ArgumentNullException("value");
        }

        if (encoding == null)
        {
            throw new ArgumentNullException("encoding");
        }

        int a = encoding.GetByteCount(value);
        byte[] b = encoding.GetBytes(value);
        baseStream.Write(b, 0, a);
    }

    /// <summary>
    /// Each char must fit in one byte; a code above 255 makes Convert.ToByte throw
    /// OverflowException. An empty string is rejected, so this never writes a lone terminator.
    /// </summary>
    public void WriteCString(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            throw new ArgumentNullException("value");
        }

        for (int i = 0; i < value.Length; i++)
        {
            baseStream.WriteByte(Convert.ToByte(value[i]));
        }
        

        baseStream.WriteByte(0x00);
    }
   

    public Endianness Endianness
    {
        get
        {
            return this.endianness;
        }
        set
        {
            this.endianness = value;
        }
    }

    public override long Position
    {
        get
        {
            return this.baseStream.Position;
        }
        set
        {
            this.baseStream.Position = value;
        }
    }

    public override long Length
    {
        get
        {
            return this.baseStream.Length;
        }
    }

    public override bool CanWrite
    {
        get
        {
            return this.baseStream.CanWrite;
        }
    }

    public override bool CanSeek
    {
        get
        {
            return this.baseStream.CanSeek;
        }
    }

    public override bool CanRead
    {
        get
        {
            return this.baseStream.CanRead;
        }
    }
}
