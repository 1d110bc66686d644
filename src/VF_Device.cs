/*
 * Holds the shared device contract. VF_Device is an abstract base that keeps identity and state
 * properties and declares the connect, read, send, bootloader, calibration and form operations as
 * abstract. VF_COM_Device fills in that contract: its constructor stores the name, product id and
 * form. Its operations return false or do nothing, and its stream lookup returns a new DataStream
 * named "test". Callers of a VF_COM_Device therefore get false from every boolean operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VF_Device_Config {
    public class VF_COM_Device : VF_Device
    {
        public VF_COM_Device(string Name, int product_id, DeviceForm form)
        {
            this.Name = Name;
            this.product_id = product_id;

            this.form = form;
        }

        public override bool connect_device()
        {
            return false;
        }

        public override void read_next()
        {
            
        }

        public override bool send_get_operation(string name)
        {
            return false;
        }

        public override void send_serial_number(ulong serial_number)
        {
        }

        public override void send_config_command(string data_stream_name, byte[] bytes)
        {
            
        }

        public override void bootloader_mode()
        {
        }

        public override bool send_calibration_operation()
        {
            return false;
        }

        /// <summary>
        /// On a little-endian host this returns a reversed copy, so {1, 2, 3} comes back as {3, 2,
        /// 1}. On a big-endian host it returns the same array unchanged.
        /// </summary>
        public static byte[] prepare_byte(byte[] rx_msg)
        {
            if (BitConverter.IsLittleEndian)
            {
            rx_msg = rx_msg.Reverse().ToArray();
            }
            return rx_msg;
        }

        public override DataStream find_data_stream(string name)
        {
            return new DataStream("test");
        }

        public override bool start_config_form()
        {
            
            return false;
        }

        public override bool kill_config_thread()
        {
            return false;
        }

        public override bool send_data(string text)
        {
            return false;
        }
    }

    /// <summary>
    /// Every device type derived from this class keeps these defaults until it sets them.
    /// firmware_version and bootloader_status can be set only inside this class.
    /// </summary>
    public abstract class VF_Device: IVF_Device
    {
        public string Name { get; set; } = "";

        public int product_id { get; set; } = 0;
        public ulong serial_number { get; set; } = 0;
        public uint firmware_version { get; private set; } = 0;
        public bool calibration_flag { get; set; } = false;

        /// <summary>
        /// The default vendor id, 5840, is the one VF_Hid_Device also uses.
        /// </summary>
        public int vendor_id { get; set; } = 5840;
        public bool bootloader_status{ get; private set; } = false;
        public List<DataStream> data_streams { get; set; } = null;
        public DeviceForm form { get; set; } = null;

        public event IVF_Device.disconnect_event raise_disconnect_event;

        public abstract bool connect_device();
        public abstract void read_next();
        public abstract bool send_get_operation(String data_stream_name);
        public abstract void send_serial_number(ulong serial_number);
        public abstract void send_config_command(string data_stream_name, byte[] bytes);
        public abstract void bootloader_mode();
        public abstract DataStream find_data_stream(String name);

        public abstract bool start_config_form();
        public abstract bool kill_config_thread();
        public abstract bool send_calibration_operation();
        public abstract bool send_data(String text);
    }
}
