using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Versioning;

namespace VF_Device_Config.device_input_elements
{
    /// <summary>
    /// An HID usage as a page and id pair, together with its bit position and bit length inside an
    /// input report.
    /// </summary>
    public class Usage
    {
        public Usage() { }
        public Usage(ushort page) 
        { 
            this.page = page;
        }
        public Usage(ushort page, ushort id)
        {
            this.page = page;
            this.id = id;
        }
        public bool Equal(Usage other)
        {
            // Compares by value. Two separate Usage objects with the same page and id count as
            // equal.
            if(page != other.page || id != other.id)
            {
                return false;
            }
            return true;
        }
        public void map(uint usage)
        {
            // Splits a 32-bit extended usage. For example, 0x10031 gives page 1 and id 0x31.
            page = Convert.ToUInt16((usage >> 16) & 0xffff);
            id = Convert.ToUInt16(usage & 0xffff);
        }
        private byte get_bit_value_from_byte(byte value, int position)
        {
            return Convert.ToByte((value >> position) & 1);
        }
        private void debug(byte[] stream)
        {
            for(int i = 0; i < stream.Count(); i++)
            {
                Debug.Print(i + ": " + Convert.ToString(stream[i], 2).PadLeft(8, '0'));
            }
        }
        public uint get_value_from_stream(byte[] stream)
        {
            // Fields of 8 bits or fewer inside one byte return the whole byte without masking, so
            // callers extract any bits they need. A field that crosses into the next byte returns
            // its own bits.
            if(length <= 8)
            {
                if((position % 8) + length > 8)
                {
                    return (uint)(stream[position / 8] | stream[position / 8 + 1] << 8) >> (position % 8) & (uint.MaxValue >> (32 - length));
                }
                return stream[position/8];
            }
            // Slices the bytes that hold the field. For position 16 and length 16, bytes 2 and 3
            // are taken, and for position 0 and length 12, bytes 0 and 1.
            byte[] slice = stream[new Range(position / 8, (position + length + 7) / 8)];
            // The two Reverse calls together cancel out on a little-endian machine.
            if (BitConverter.IsLittleEndian) Array.Reverse(slice);
            Array.Reverse(slice);

            return (uint)BitConverter.ToUInt16(slice, 0) >> (position % 8) & (uint.MaxValue >> (32 - length));
        }
        private int get_bit_size(int bit_size)
        {
            bit_size--;
            int index = bit_size;
            if(index < 0)
            {
                index = 8;
            }
            return index;
        }
        public enum collection_type : int
        {
            NAry = 0,
            CA = 1, 
            CL = 2,
            CP = 3,
            US = 4,
            UM = 5
        }
        public enum data_type : int
        {
            Sel = 0,
            SV = 1,
            SF = 2,
            DV = 3, 
            DF = 4
        }

        public int position { get; set; }
        public int length { get; set; }
        public ushort page { get; set; }
        public ushort id { get; set; }
    }
}
