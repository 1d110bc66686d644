/*
 * Unit tests that pin down, through worked byte arrays, how a byte pattern is located in a stream,
 * how a data stream accepts or rejects a report and raises its update event, and how a usage
 * splits an extended value and reads little-endian bit fields.
 */
using System.Collections.Generic;
using VF_Device_Config.device_input_elements;
using Xunit;

namespace VF_Device_Config.Tests
{
    public class RuleTests
    {
        [Fact]
        public void data_bytes_find_their_value_in_a_stream()
        {
            DataBytes data_bytes = new DataBytes("pattern", new byte[] { 0xAA, 0x55 }, 0);
            byte[] stream = { 0x00, 0xAA, 0x55, 0x01 };
            // The pattern sits at indexes 1 and 2, so the result is 3, the index just past the
            // match; with no match the stream length comes back.
            Assert.Equal(3, data_bytes.found_value_in_stream(stream));
            Assert.True(data_bytes.set_position_from_stream(stream));
            Assert.Equal(3, data_bytes.position);

            byte[] other = { 0x00, 0xAA, 0x01, 0x55 };
            Assert.Equal(other.Length, data_bytes.found_value_in_stream(other));
            Assert.False(data_bytes.set_position_from_stream(other));
            // A failed search leaves the earlier position of 3 unchanged.
            Assert.Equal(3, data_bytes.position);

            // A partial first match at index 0 does not hide the full match starting at index 1.
            Assert.Equal(3, data_bytes.found_value_in_stream(new byte[] { 0xAA, 0xAA, 0x55, 0x01 }));
        }

        [Fact]
        public void data_stream_maps_only_a_report_holding_its_identifier()
        {
            DataStream data_stream = Form1.create_data_streams()[4];
            List<DataStream> updates = new List<DataStream>();
            data_stream.raise_stream_update += updates.Add;

            Assert.False(data_stream.map(new byte[] { 0, 0x63, 0x73, 1, 2, 3, 4, 5, 6, 7, 8, 0, 0 }));
            Assert.Empty(updates);

            // Only the identifier bytes differ from the rejected report; the eight bytes that
            // follow fill the second data bytes entry.
            Assert.True(data_stream.map(new byte[] { 0, 0x63, 0x66, 1, 2, 3, 4, 5, 6, 7, 8, 0, 0 }));
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, data_stream.data_bytes[1].value);
            Assert.Same(data_stream, Assert.Single(updates));
        }

        [Fact]
        public void usage_maps_an_extended_usage_and_reads_its_field()
        {
            Usage usage = new Usage();
            // The upper 16 bits give page 1 and the lower 16 bits give id 0x31.
            usage.map(0x10031);
            Assert.Equal(1, usage.page);
            Assert.Equal(0x31, usage.id);

            byte[] stream = { 0x05, 0x07, 0x34, 0x12 };
            usage.position = 8;
            usage.length = 8;
            Assert.Equal(7u, usage.get_value_from_stream(stream));
            usage.position = 16;
            usage.length = 16;
            Assert.Equal(0x1234u, usage.get_value_from_stream(stream));

            byte[] packed = { 0x34, 0xC2, 0xFE };
            usage.position = 0;
            usage.length = 12;
            // Bytes 0x34 and 0xC2 read as 0xC234, and the low 12 bits give 0x234.
            Assert.Equal(0x234u, usage.get_value_from_stream(packed));
            usage.position = 14;
            usage.length = 4;
            // Bits 14 to 17 span two bytes: 1 + 2 + 0 + 8 gives 11.
            Assert.Equal(11u, usage.get_value_from_stream(packed));
        }
    }
}
