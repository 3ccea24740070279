/*
 * Checks that ArrayConvert.ToUShort reads two bytes at an index with the low byte first, and that
 * it throws different exceptions for a too-short array and an out-of-range index.
 */
using System;
using QUARONIX.Components;
using Xunit;

namespace QUARONIX.Tests
{
    public class UtilitiesTests
    {
        [Fact]
        public void ToUShortReadsLowByteFirstAndRejectsShortOrOutOfRangeInput()
        {
            // The bytes at index 1 and 2 are 0x34 and then 0x12, so reading the low byte first
            // gives 0x1234.
            Assert.Equal((ushort)0x1234, ArrayConvert.ToUShort(new byte[] { 0x00, 0x34, 0x12 }, 1));
            var tooShort = Assert.Throws<ArgumentException>(() => ArrayConvert.ToUShort(new byte[] { 1 }, 0));
            Assert.StartsWith("Not enough data", tooShort.Message);
            var outside = Assert.Throws<ArgumentOutOfRangeException>(() => ArrayConvert.ToUShort(new byte[] { 1, 2, 3 }, 2));
            Assert.StartsWith("Index was out of range", outside.Message);
        }
    }
}
