/*
 * Checks that EndianStream writes integers of one to eight bytes, booleans, chars and strings in
 * the chosen byte order. Each test writes to a MemoryStream, rewinds Position, and reads the
 * values back in the written sequence. The last test checks that reads running past the end throw.
 */
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

public class EndianStreamTests
{
    [Fact]
    public void WritesAndReadsEachKindInBigOrder()
    {
        MemoryStream memory = new MemoryStream();
        EndianStream stream = new EndianStream(memory, Endianness.Big);
        stream.WriteInt16(0x0102);
        stream.WriteUInt16(0xFFFE);
        stream.WriteInt24(0x010203);
        stream.WriteInt32(-2);
        stream.WriteUInt32(0xFFFFFFFE);
        stream.WriteInt40(0x0102030405);
        stream.WriteInt48(0x010203040506);
        stream.WriteInt56(0x01020304050607);
        stream.WriteInt64(-2);
        stream.WriteUInt64(0xFFFFFFFFFFFFFFFE);
        stream.WriteBoolean(true);
        stream.WriteChar('A');
        stream.WriteCString("hi");
        stream.WriteEncodedString("hé", Encoding.UTF8);
        // The first 11 bytes are the Int16, UInt16, Int24 and Int32, most significant byte first,
        // and -2 as an Int32 is FF FF FF FE.
        Assert.Equal(new byte[] { 1, 2, 0xFF, 0xFE, 1, 2, 3, 0xFF, 0xFF, 0xFF, 0xFE }, memory.ToArray().Take(11));
        // Skipping 15 passes those 11 bytes and the four of the UInt32, which leaves 5 + 6 + 7 =
        // 18 bytes for the 40, 48 and 56-bit values.
        Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 1, 2, 3, 4, 5, 6, 1, 2, 3, 4, 5, 6, 7 }, memory.ToArray().Skip(15).Take(18));

        stream.Position = 0;
        Assert.Equal(0x0102, stream.ReadInt16());
        Assert.Equal(0xFFFE, stream.ReadUInt16());
        Assert.Equal(0x010203, stream.ReadInt24());
        Assert.Equal(-2, stream.ReadInt32());
        Assert.Equal(0xFFFFFFFE, stream.ReadUInt32());
        Assert.Equal(0x0102030405, stream.ReadInt40());
        Assert.Equal(0x010203040506, stream.ReadInt48());
        Assert.Equal(0x01020304050607, stream.ReadInt56());
        Assert.Equal(-2, stream.ReadInt64());
        Assert.Equal(0xFFFFFFFFFFFFFFFE, stream.ReadUInt64());
        Assert.True(stream.ReadBoolean());
        Assert.Equal('A', stream.ReadChar());
        Assert.Equal("hi", stream.ReadCString());
        // The count 2 matches the two characters of the string, which take three bytes in UTF-8.
        // The checks after it show that nothing written is left unread.
        Assert.Equal("hé", stream.ReadEncodedString(2, Encoding.UTF8));
        Assert.Equal(-1, stream.PeekChar());
        Assert.Equal(memory.Length, stream.Position);
    }

    [Fact]
    public void OddWidthsInLittleOrderAndNegativeSBytesRoundTrip()
    {
        MemoryStream memory = new MemoryStream();
        EndianStream stream = new EndianStream(memory, Endianness.Little);
        // Little order writes the least significant byte first, so 0x030201 lands as 1, 2, 3.
        stream.WriteInt24(0x030201);
        stream.WriteInt40(0x0504030201);
        stream.WriteInt48(0x060504030201);
        stream.WriteInt56(0x07060504030201);
        // The SByte -1 is stored as the single byte 0xFF.
        stream.WriteSByte(-1);
        Assert.Equal(new byte[] { 1, 2, 3, 1, 2, 3, 4, 5, 1, 2, 3, 4, 5, 6, 1, 2, 3, 4, 5, 6, 7, 0xFF }, memory.ToArray());

        stream.Position = 0;
        Assert.Equal(0x030201, stream.ReadInt24());
        Assert.Equal(0x0504030201, stream.ReadInt40());
        Assert.Equal(0x060504030201, stream.ReadInt48());
        Assert.Equal(0x07060504030201, stream.ReadInt56());
        Assert.Equal(-1, stream.ReadSByte());
    }

    [Fact]
    public void ReadsThatRunPastTheEndThrow()
    {
        // Two bytes cannot satisfy a four-byte read or a three-byte ReadBytes, and both calls
        // throw instead of returning a short result.
        Assert.Throws<EndOfStreamException>(() => new EndianStream(new MemoryStream(new byte[] { 1, 2 })).ReadInt32());
        Assert.Throws<EndOfStreamException>(() => new EndianStream(new MemoryStream(new byte[] { 1, 2 })).ReadBytes(3));
    }
}
