/*
 * Checks ByteUtils conversions against fixed bytes: integers to and from 2, 3 and 4 bytes in both
 * byte orders, slices of arrays, UTF-8 cuts of strings, and hex text. Each assertion compares a
 * whole array or value, so a change in byte order, length or cut point fails at once.
 */
using System.Text;
using magneto;
using Xunit;

public class ByteUtilsTests
{
    [Fact]
    public void IntsGoToAndFromBytesInBothOrders()
    {
        byte[] highFirst = { 0x12, 0x34, 0x56, 0x78 };
        byte[] lowFirst = { 0x78, 0x56, 0x34, 0x12 };
        // Get4BytesFromInt puts the high byte first, and Get4BytesFromIntBigEnd the low byte
        // first; each reader below undoes one of these orders.
        Assert.Equal(highFirst, ByteUtils.Get4BytesFromInt(0x12345678));
        Assert.Equal(highFirst, ByteUtils.GetBytesFromInt(0x12345678));
        Assert.Equal(lowFirst, ByteUtils.Get4BytesFromIntBigEnd(0x12345678));
        Assert.Equal(0x12345678, ByteUtils.GetIntFrom4BytesInv(highFirst, 0));
        Assert.Equal(0x12345678, ByteUtils.GetIntFrom4Bytes(lowFirst, 0));
        // Reading from offset 1 takes 0x56, 0x34, 0x12 low byte first, which gives 0x123456.
        Assert.Equal(0x123456, ByteUtils.GetIntFrom3Bytes(lowFirst, 1));

        // From 0x101F4 only the low 16 bits, 0x01F4, are kept, high byte first.
        Assert.Equal(new byte[] { 0x01, 0xF4 }, ByteUtils.Get2BytesFromInt(0x101F4));
        Assert.Equal(new byte[] { 0xF4, 0x01 }, ByteUtils.Get2BytesFromIntBigEnd(0x01F4));
        Assert.Equal(500, ByteUtils.GetIntFrom2BytesInv(new byte[] { 0x01, 0xF4 }, 0));
        Assert.Equal(500, ByteUtils.GetIntFrom2Bytes(new byte[] { 0xF4, 0x01 }, 0));
    }

    [Fact]
    public void SubArraysArePlainReversedOrCutAtZero()
    {
        byte[] source = { 0x0A, 0x0B, 0x0C, 0x00, 0x0D };
        Assert.Equal(new byte[] { 0x0B, 0x0C }, ByteUtils.GetSubByteArray(source, 1, 2));
        Assert.Equal(new byte[] { 0x0C, 0x0B, 0x0A }, ByteUtils.GetSubByteArrayInverted(source, 0, 3));
        // The cut stops at the zero at index 3, even though the length of 10 reaches past the
        // array.
        Assert.Equal(new byte[] { 0x0B, 0x0C }, ByteUtils.GetSubByteArrayZeroTerminated(source, 1, 10));
        Assert.Equal(new byte[] { 0x0A, 0x0B }, ByteUtils.GetSubByteArrayZeroTerminated(source, 0, 2));
    }

    [Fact]
    public void StringIsCutByWholeCharactersToFitItsUtf8Bytes()
    {
        // "aé" is 3 UTF-8 bytes, since é takes two, so a limit of 2 keeps only "a" rather than
        // half of é.
        Assert.Equal(Encoding.UTF8.GetBytes("a"), ByteUtils.GetTruncatedByteArrayFromString("aé", 2));
        Assert.Equal(Encoding.UTF8.GetBytes("中"), ByteUtils.GetTruncatedByteArrayFromString("中文", 5));
        // A 3-byte character never fits in 2 bytes, so nothing is left; null also gives an empty
        // array.
        Assert.Empty(ByteUtils.GetTruncatedByteArrayFromString("中", 2));
        Assert.Empty(ByteUtils.GetTruncatedByteArrayFromString(null, 2));
    }

    [Fact]
    public void HexTextReadsBackToTheSameBytes()
    {
        byte[] data = { 0x0A, 0xFF, 0x00 };
        // Each byte becomes two uppercase hex digits, joined by dashes.
        Assert.Equal("0A-FF-00", ByteUtils.PrintByteArray(data));
        Assert.Equal(data, ByteUtils.DecodeStringByteArray(ByteUtils.PrintByteArray(data)));
    }
}
