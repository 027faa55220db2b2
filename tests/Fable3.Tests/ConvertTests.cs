/*
 * Checks the Manager.Convert helpers that convert between integers, hex text, byte arrays and
 * ASCII, and checks the byte comparison Manager.Matches.
 */
using Fable3;
using Xunit;

public class ConvertTests
{
    [Fact]
    public void ConvertsBetweenNumbersHexAndAscii()
    {
        // With 3, 3 the result is three bytes wide, so 255 is padded to 0000FF and 0x01020304
        // drops its top byte, leaving 020304.
        Assert.Equal("0000FF", Manager.Convert.Int32ToHexString(255, 3, 3));
        Assert.Equal(new byte[] { 1, 0x86, 0xA0 }, Manager.Convert.Int32ToHexArray(100000, 3, 3));
        Assert.Equal("020304", Manager.Convert.Int32ToHexString(0x01020304, 3, 3));
        Assert.Equal(100000, Manager.Convert.HexStringToInt32("0186A0"));
        Assert.Equal("0A1B", Manager.Convert.HexArrayToHexString(new byte[] { 0x0A, 0x1B }));
        Assert.Equal(new byte[] { 0x0A, 0x1B }, Manager.Convert.HexStringToHexArray("0A1B"));
        Assert.Equal("4142", Manager.Convert.ASCIIStringToHexString("AB"));
        Assert.Equal(new byte[] { 0x41, 0x42 }, Manager.Convert.ASCIIStringToHexArray("AB"));
        Assert.Equal("AB", Manager.Convert.HexArrayToASCIIString(new byte[] { 0x41, 0x42 }));
        // The neat form puts a dash between byte pairs, and NeatHexStringToHexString strips it
        // again.
        Assert.Equal("0A-1B", Manager.Convert.HexStringToNeatHexString("0A1B"));
        Assert.Equal("0A1B", Manager.Convert.NeatHexStringToHexString("0A-1B"));
    }

    [Fact]
    public void MatchesComparesBytes()
    {
        Assert.True(Manager.Matches(new byte[] { 1, 2, 3 }, new byte[] { 1, 2, 3 }));
        Assert.False(Manager.Matches(new byte[] { 1, 2, 3 }, new byte[] { 1, 2, 4 }));
        // Arrays of different length do not match, even when one is a prefix of the other.
        Assert.False(Manager.Matches(new byte[] { 1, 2, 3 }, new byte[] { 1, 2 }));
    }
}
