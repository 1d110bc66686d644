using System;
using System.Collections.Generic;
using System.Linq;

namespace VF_Device_Config
{
    public class DataBytes
    {
        public string name { get; set; }
        public byte[] value { get; set; }
        public int length { get; set; }
        public int position { get; set; }

        public DataBytes()
        {
        }

        /// <summary>
        /// Use this constructor to create a new data bytes object with a name and the start position for the bytes in a stream
        /// </summary>
        /// <param name="name">The name of the data bytes</param>
        /// <param name="position">The start position of the data bytes in a stream</param>
        public DataBytes(string name, int position, int length)
        {
            this.name = name;
            this.position = position;
            this.length = length;
            value = new byte[length];
        }

        /// <summary>
        /// Use this constructor to initialize a DataBytes instance with a name, value, and position in the stream.
        /// </summary>
        /// <param name="name">The name of the data bytes.</param>
        /// <param name="value">The value of the data bytes.</param>
        /// <param name="position">The position of the data bytes in the stream.</param>
        public DataBytes(string name, byte[] value, int position)
        {
            this.name = name;
            this.value = value;
            this.position = position;
            this.length = value.Count();
        }

        /// <summary>
        /// Returns the index just past the first full match of value in stream, or stream.Count()
        /// when there is no match. For example, value {0xAA,0x55} in stream {0x00,0xAA,0x55,0x01}
        /// gives 3. A zero-length value gives 0.
        /// </summary>
        public int found_value_in_stream(byte[] stream)
        {
            var i = 0;
            var j = 0;
            for (i = 0; i < stream.Count() && j < length; i++)
            {
                if (stream[i] == value[j])
                {
                    j++;
                }
                else
                {
                    // Restarts one byte after the start of the partial match.
                    i -= j;
                    j = 0;
                }
            }
            return i;
        }

        public void set_value_from_stream(byte[] stream)
        {
            // The field must lie wholly inside stream, from position for length bytes, or
            // Array.Copy throws.
            Array.Copy(stream, position, value, 0, length);
        }

        /// <summary>
        /// This function sets the position value from the takeing the stream will scan for this value and update the position value
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public bool set_position_from_stream(byte[] stream)
        {
            // The found index is the end of the match, so position is set past the pattern, not to
            // its start.
            var position = found_value_in_stream(stream);
            // Reaching the end of stream means no match was found, and position stays unchanged.
            if (position >= stream.Count())
                return false;
            else
                this.position = position;
            return true;
        }


    }

    public class DataStream
    {
        public string name;
        public byte[] stream { get; set; }
        public List<DataBytes> data_bytes { get; set; }
        public int length { get; set; }
        public DataBytes identifier { get; set; }

        public enum type
        {
            RX = 0,
            TX = 1
        }
        public DataStream(string name)
        {
            this.name = name;
        }
        public DataStream(string name, byte[] stream)
        {
            this.name = name;
            this.stream = stream;
            this.length = stream.Length;
            // The whole message becomes its own identifier, so map() looks for an exact copy of
            // these bytes.
            this.identifier = new DataBytes(name, stream, 0);
        }

        public DataStream(string name, List<DataBytes> data_bytes)
        {
            this.name = name;
            this.data_bytes = data_bytes;

            // The message length is the sum of the field lengths, so fields are expected to be
            // contiguous and together cover the buffer.
            length = 0;
            for (var i = 0; i < data_bytes.Count(); i++)
            {
                length += data_bytes[i].length;
            }

            if (data_bytes.Count() > 0)
            {
                // The first field serves as the identifying pattern used by map(stream).
                identifier = data_bytes[0];
            }

            this.stream = new byte[length];
            map_from_data_bytes();
        }

        public delegate void stream_data_update_event(DataStream data_stream);
        public event stream_data_update_event raise_stream_update;

        public void map_from_data_bytes()
        {
            for (var i = 0; i < data_bytes.Count(); i++)
            {
                // Each field's position plus length must fit within stream.
                Array.Copy(data_bytes[i].value, 0, stream, data_bytes[i].position, data_bytes[i].length);
            }
        }



        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            DataStream temp = (DataStream)obj;

            // Equality compares only the name, not the bytes.
            return name == temp.name;

        }

        public bool map(byte[] stream)
        {
            return map(stream, identifier);
        }
        public bool map(byte[] stream, DataBytes identifier)
        {
            if (stream == null)
                return false;

            var position = identifier.found_value_in_stream(stream);
            if (position >= stream.Count())
                return false;

            if (data_bytes == null)
                return false;

            // Subtracting the identifier length turns the end of the match back into the start of
            // the message. At least length bytes must remain from that start, or Array.Copy
            // throws.
            Array.Copy(stream, position - identifier.length, this.stream, 0, length);
            for (var i = 0; i < data_bytes.Count(); i++)
            {
                // Fields are read from the copied message, so their positions count from the
                // message start.
                data_bytes[i].set_value_from_stream(this.stream);
            }

            // Listeners are told only after a successful copy, never when the pattern is missing.
            if (raise_stream_update != null)
                raise_stream_update(this);

            return true;
        }

    }
}
