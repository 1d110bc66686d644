/*
 * Two constructors set a name and position: one allocates a zero-filled buffer of the given
 * length, the other adopts the caller's array.
 */
using System;
using System.Linq;

namespace VF_Device_Config
{
    public class InputBytes : DataBytes
    {
        public InputBytes(string name, int position, int length)
        {
            this.name = name;
            this.position = position;
            this.length = length;

            value = new byte[length];
        }

        public InputBytes(string name, byte[] value, int position)
        {
            this.name = name;

            this.value = value;
            this.position = position;
            
            // Length comes from the supplied array.
            length = value.Count();
        }
    }
}
