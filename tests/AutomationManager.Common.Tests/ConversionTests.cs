/*
 * Round-trip tests for BinaryStringConverter, the hex-string extensions and XElement
 * serialization.
 */
using System;
using System.Collections.Generic;
using AutomationManager.Common.Converters;
using AutomationManager.Common.Extensions;
using Xunit;

namespace AutomationManager.Common.Tests
{
    public class ConversionTests
    {
        [Fact]
        public void BinaryStringConverter_DeserializeGivesSerializedValueBack()
        {
            var converter = new BinaryStringConverter();

            string serialized = converter.Serialize(new List<string> { "Confirm", "Reject" });

            Assert.Equal(new[] { "Confirm", "Reject" }, converter.Deserialize<List<string>>(serialized));
        }

        [Fact]
        public void HexString_ConvertsBothWays()
        {
            // Hex digits pair into bytes, high digit first, so 01 is 1 and AB is 171; the reverse
            // direction writes upper case.
            Assert.Equal(new byte[] { 1, 171 }, "01AB".HexStringToByteArray());
            Assert.Equal("01AB", new byte[] { 1, 171 }.ToHexString());
            // Both directions reject null with ArgumentNullException instead of returning an empty
            // result.
            Assert.Throws<ArgumentNullException>(() => ((string)null).HexStringToByteArray());
            Assert.Throws<ArgumentNullException>(() => ((byte[])null).ToHexString());
        }

        [Fact]
        public void FromXElement_GivesNonAsciiTextBack()
        {
            // Non-ASCII characters check that the XML round trip keeps the text intact.
            var value = new List<string> { "Zürich", "é" };

            Assert.Equal(value, value.ToXElement().FromXElement<List<string>>());
        }
    }
}
