/*
 * Pins the range encoder's byte output. Direct bits that are encoded and then flushed must give
 * the listed bytes, and GetProcessedSize must already match the final length before flushing. A
 * carry added to Low must also reach bytes held back by earlier ShiftLow calls.
 */
using System.IO;
using RangeCoding;
using Xunit;

namespace SevenZip.Tests
{
    public class RangeEncoderTests
    {
        /// <summary>
        /// Every test calls SetStream before Init.
        /// </summary>
        private static RangeEncoder Start(MemoryStream stream)
        {
            var encoder = new RangeEncoder();
            encoder.SetStream(stream);
            encoder.Init();
            return encoder;
        }

        [Theory]
        [InlineData(0x12345678u, 32, new byte[] { 0x00, 0x12, 0x34, 0x56, 0x75, 0xCB, 0xA9, 0x88, 0x00 })]
        [InlineData(5u, 3, new byte[] { 0x00, 0x9F, 0xFF, 0xFF, 0xFE })]
        public void DirectBitsAreFlushedAndCountedAhead(uint value, int bits, byte[] expected)
        {
            var stream = new MemoryStream();
            var encoder = Start(stream);

            encoder.EncodeDirectBits(value, bits);
            // Read before FlushData, yet the test expects it to equal the flushed length (9 and 5
            // bytes), so the count includes bytes still pending.
            long processed = encoder.GetProcessedSize();
            encoder.FlushData();

            Assert.Equal(expected, stream.ToArray());
            Assert.Equal(stream.Length, processed);
        }

        [Fact]
        public void CarryRunsThroughThePendingFFBytes()
        {
            var stream = new MemoryStream();
            var encoder = Start(stream);
            encoder.Low = 0x12FFFF00;
            encoder.ShiftLow();
            encoder.ShiftLow();
            encoder.ShiftLow();
            // Only the first byte is out; 0x12 and the two 0xFF bytes are held because a later
            // carry could still change them.
            Assert.Equal(new byte[] { 0x00 }, stream.ToArray());

            encoder.Low += 1UL << 32;
            encoder.ShiftLow();

            // The carry turns the held 0x12 into 0x13 and each held 0xFF into 0x00.
            Assert.Equal(new byte[] { 0x00, 0x13, 0x00, 0x00 }, stream.ToArray());
        }
    }
}
