/*
 * Contract for a configurable device: connection, reading, name-keyed data stream operations,
 * serial, calibration and bootloader commands, and a linked configuration form and thread.
 * Disconnects are reported through the event.
 */
using System.Collections.Generic;
using VF_Device_Config.device_input_elements;

namespace VF_Device_Config
{
    public interface IVF_Device
    {
        /// <summary>
        /// The handler receives the device itself, so one handler can serve several devices.
        /// </summary>
        public delegate void disconnect_event(IVF_Device device);
        public event disconnect_event raise_disconnect_event;
        public string Name { get; set; }
        public int vendor_id { get; set; }
        public ulong serial_number { get; set; }
        public bool calibration_flag { get; set; }
        /// <summary>
        /// Firmware version and bootloader status are get-only here, so callers cannot assign them
        /// through this interface.
        /// </summary>
        public uint firmware_version {  get; }
        public bool bootloader_status { get;  }
        public List<DataStream> data_streams { get; set; }
        public DeviceForm form { get; set; }
        public bool connect_device();
        public void read_next();
        public bool send_get_operation(string data_stream_name);
        public void send_serial_number(ulong serial_number);

        public void send_config_command(string data_stream_name, byte[] bytes);
        public void bootloader_mode();
        public DataStream find_data_stream(string name);
        public bool start_config_form();
        public bool kill_config_thread();
        public bool send_calibration_operation();
        public bool send_data(string text);
    }
}
