/*
 * Talks to one USB HID device found by vendor and product id through HidSharp. connect_device must
 * succeed before the read or send methods are used, because they depend on the device and stream
 * it sets. It opens the stream, builds a new DeviceForm with each usage and its bit offset, and
 * starts a chain of asynchronous reads. Each completed full-length report is passed to the form
 * and to the first DataStream that maps it, then the next read is started unless bootloader mode
 * is set. The read_next_status flag keeps at most one read pending. Outgoing commands look up a
 * named DataStream, optionally edit its data_bytes, and write its stream to the device.
 */
using HidSharp;
using HidSharp.Reports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace VF_Device_Config {
    public class VF_Hid_Device : IVF_Device
    {
        public string Name { get; set; } = "";
        
        public int vendor_id { get; set; } = 5840;
        public int product_id { get; set; } = 0;
        public ulong serial_number { get; set; } = 0;
        public List<DataStream> data_streams { get; set; } = null;
        public HidDevice device { get; set; } = null;
        public DeviceStream device_stream { get; set; } = null;

        /// <summary>
        /// When true, read_callback stops starting new reads, which ends the read chain.
        /// </summary>
        public bool bootloader_mode_flag { get; set; } = false;
        public bool bootloader_status { get; set; } = false;

        public bool calibration_flag { get; set; } = false;
        public uint firmware_version { get; set; } = 0;
        public DeviceForm form { get; set; } = null;

        public event IVF_Device.disconnect_event raise_disconnect_event;

        /// <summary>
        /// Receive buffer sized to the device's maximum input report length. Parsing uses it from
        /// index 1, while DataStream.map gets the whole buffer.
        /// </summary>
        private byte[] bytes;
        /// <summary>
        /// True while no read is pending. read_next clears it before BeginRead, and every callback
        /// path sets it back.
        /// </summary>
        private bool read_next_status = true;
        private String gc_mode = "MFD";
        private Thread thread;
        /// <summary>
        /// Set after send_data writes successfully. The next mapped report clears it.
        /// </summary>
        private bool send_flag;

        private const int SERIAL_NUMBER_STREAM_LENGTH = 9;

        /// <summary>
        /// Any form left null here is replaced by the new DeviceForm that connect_device creates.
        /// </summary>
        public VF_Hid_Device(String Name, int product_id, List<DataStream> data_streams)
        {
            this.Name = Name;
            this.product_id = product_id;

            this.data_streams = data_streams;
        }

        public VF_Hid_Device(String Name, int product_id, List<DataStream> data_streams, DeviceForm form)
        {
            this.Name = Name;
            this.product_id = product_id;

            this.data_streams = data_streams;
            this.form = form;
        }

        public VF_Hid_Device(String Name, int vendor_id, int product_id, List<DataStream> data_streams, DeviceForm form)
        {
            this.Name = Name;
            this.vendor_id = vendor_id;
            this.product_id = product_id;

            this.data_streams = data_streams;
            this.form = form;
        }

        public bool connect_device()
        {
            bool status = false;
            device = null;

            var deviceList = DeviceList.Local.GetHidDevices(vendor_id, product_id).ToArray();
            // With no matching device, or more than one, nothing is opened and false is returned.
            if(deviceList.Count() != 1)
            {
                return false;
            }

            try
            {
                // The form passed to a constructor is always discarded here, so the form only ever
                // lists usages of the device connected last.
                form = new DeviceForm();
                device = deviceList.First();
                device_stream = device.Open();

                ReportDescriptor report_descriptor = device.GetReportDescriptor();
                DataItem data_item;

                bytes = new byte[device.GetMaxInputReportLength()];

                bootloader_mode_flag = false;

                // j is the running bit offset of each item that has usages. For example, items of
                // 8 and 16 bits are registered at 0 and 8, and the next one at 24. Items without
                // usages do not advance it.
                int j = 0, i = 0;
                for (i = 0; i < report_descriptor.Reports[0].DataItems.Count(); i++)
                {
                    data_item = report_descriptor.Reports[0].DataItems.ElementAt(i);
                    if (data_item.Usages.GetAllValues().Count() > 0)
                    {
                        if(form != null)
                            form.add_device_usage_element(data_item.Usages.GetAllValues().Last(), j, data_item.TotalBits);
                        j += data_item.TotalBits;
                    }
                }

                // Starts the read chain. The connection counts as successful only if the open, the
                // descriptor walk and this first BeginRead all run without throwing.
                read_next();
                status = true;
            }
            catch (Exception)
            {
                // Any failure after the match closes the stream if one exists and returns false.
                device_stream?.Close();
                status = false;
            }

            return status;
        }

        public void read_next()
        {
            // This guard keeps a second BeginRead from starting while one is still pending on the
            // same buffer.
            if(usb_can_read() == false)
            {
                return;
            }
            if (device == null)
            {
                return;
            }
            set_usb_read_status(false);
            device_stream.BeginRead(bytes, 0, device.GetMaxInputReportLength(), new AsyncCallback(read_callback), device);
        }

        private void read_callback(IAsyncResult ar)
        {
            try
            {
                if (device == null)
                {
                    set_usb_read_status(true);
                    return;
                }
                // A null device ends the read chain. A short read is dropped and the next read
                // is started.
                if (device_stream.EndRead(ar) != device.GetMaxInputReportLength())
                {
                    set_usb_read_status(true);
                    if (bootloader_mode_flag == false)
                        read_next();
                    return;
                }
            }
            catch { 
                set_usb_read_status(true);
                Thread.Sleep(2000);
                raise_disconnect_event(this);
                return;
            }

            // Reports with 's' and 'n' in bytes 1 and 2 are neither parsed nor mapped, and the
            // next read is started.
            if(bytes[1] == 's' && bytes[2] == 'n')
            {
                set_usb_read_status(true);
                if (bootloader_mode_flag == false)
                    read_next();
                return;
            }

            // Each data item of the last input report that has usages gets the whole payload after
            // byte 0, tagged with its last usage.
            ReportDescriptor report_descriptor = device.GetReportDescriptor();
            int i = 0;
            for(i = 0; i < report_descriptor.InputReports.Last().DataItems.Count(); i++)
            {
                DataItem data_item = report_descriptor.InputReports.Last().DataItems.ElementAt(i);
                if (data_item.Usages.GetAllValues().Count() > 0)
                {
                    if (form != null)
                        form.parse_data_stream(bytes.Skip(1).ToArray(), data_item.Usages.GetAllValues().Last());
                }
            }

            // The loop stops at the first stream whose map accepts the report, so the order of
            // data_streams decides which stream wins.
            for (i = 0; i < data_streams.Count(); i++)
            {
                if (data_streams[i].map(bytes))
                    break;
            }
            // Whichever branch runs, send_flag is false once this step is done.
            if (i < data_streams.Count() || send_flag)
            {
                send_flag = false;
            }

            set_usb_read_status(true);
            if (bootloader_mode_flag == false)
                read_next();
        }

        public static byte[] prepare_byte(byte[] rx_msg)
        {
            if (BitConverter.IsLittleEndian)
            {
                rx_msg = rx_msg.Reverse().ToArray();
            }
            return rx_msg;
        }

        private DataStream search_command(String name)
        {
            DataStream data_stream = null;
            int i = 0;
            for(i = 0; i < data_streams.Count(); i ++)
            {
                if (data_streams[i].name.Equals(name))
                    break;
            }
            if(i < data_streams.Count())
                data_stream = data_streams[i];
            return data_stream;
        }

        /// <summary>
        /// Returns false when the name is unknown, when the device has no output reports, or when
        /// the write throws. Otherwise the stored stream is written as it is.
        /// </summary>
        public bool send_get_operation(String data_stream_name)//TX
        {
            DataStream data_stream = search_command(data_stream_name);
            if (data_stream == null)
                return false;
            try
            {
                if (device.GetMaxOutputReportLength() <= 0)
                    return false;

                device_stream.Write(data_stream.stream,0,data_stream.stream.Length);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public void send_serial_number(ulong serial_number)
        {
            DataStream data_stream = search_command("SET_SERIAL_NUMBER");

            // With a 9-byte value, both byte orders end with indices 1 to 8 holding the serial
            // most significant byte first. For example, 0x0102030405060708 gives 01 02 03 04 05 06
            // 07 08. On little-endian, the second copy and the reverse also leave the top byte at
            // index 0.
            BitConverter.GetBytes(serial_number).CopyTo(data_stream.data_bytes[1].value, 1);
            if (BitConverter.IsLittleEndian)
            {
                BitConverter.GetBytes(serial_number).CopyTo(data_stream.data_bytes[1].value, 0);
                Array.Reverse(data_stream.data_bytes[1].value);
            }
            data_stream.data_bytes[2].value[0] = 0;

            // The stream is written only after map_from_data_bytes has run on the edited
            // data_bytes.
            data_stream.map_from_data_bytes();

            // Write errors are swallowed, so the caller gets no signal when sending fails.
            try
            {
                if (device.GetMaxOutputReportLength() <= 0)
                    return;
                
                device_stream.Write(data_stream.stream, 0, data_stream.stream.Length);
            }
            catch (Exception)
            {
            }
        }

        public void send_config_command(string data_stream_name, byte[] bytes)
        {

            DataStream data_stream = search_command(data_stream_name);

            // Copies as many leading bytes as the second data item's length. The argument must be
            // at least that long, or Array.Copy throws outside the try.
            Array.Copy(bytes, data_stream.data_bytes[1].value, data_stream.data_bytes[1].length);

            data_stream.map_from_data_bytes();
            
            try
            {
                if (device.GetMaxOutputReportLength() <= 0)
                    return;
                device_stream.Write(data_stream.stream, 0, data_stream.stream.Length);
            }
            catch
            {

            }
        }

        /// <summary>
        /// The flag is set first, so a read that completes during this call does not start another.
        /// The form is closed before the bootloader command goes out.
        /// </summary>
        public void bootloader_mode()
        {
            bootloader_mode_flag = true;
            kill_config_thread();
            send_get_operation("BOOTLOADER_MODE");
        }

        private bool usb_can_read()
        {
            return read_next_status;
        }

        private void set_usb_read_status(bool status)
        {
            read_next_status = status;
        }

        /// <summary>
        /// Uses the same linear search as search_command, with == comparison, and returns null when
        /// no stream has the name.
        /// </summary>
        public DataStream find_data_stream(string name)
        {
            int i = 0;
            for(i = 0; i < data_streams.Count(); i ++)
            {
                if (data_streams[i].name == name)
                    break;
            }
            if (i == data_streams.Count())
                return null;

            return data_streams[i];
        }

        /// <summary>
        /// A form that can't be shown raises the disconnect event, yet the method still returns
        /// true. It returns false only when no form exists.
        /// </summary>
        public bool start_config_form()
        {
            if (form == null)
                return false;
            try
            {
                form.Show();
            }
            catch (InvalidOperationException)
            {
                raise_disconnect_event(this);
            }
            
            return true;
        }

        /// <summary>
        /// Requires a form, which connect_device provides.
        /// </summary>
        public bool kill_config_thread()
        {
            form.Close();
            return true;
        }

        public bool send_calibration_operation()
        {
            // The command toggles between the start and exit streams according to the current
            // calibration_flag.
            String data_stream_name = "START_CALIBRATION_MODE";

            if (calibration_flag)
            {
                data_stream_name = "EXIT_CALIBRATION_MODE";
            }
            // The flag flips only when the command was written. The return value is the new
            // state, true meaning calibration was started.
            if (send_get_operation(data_stream_name))
                calibration_flag = !calibration_flag;
            
            return calibration_flag;
        }

        public bool send_data(String text)
        {
            byte[] bytes;
            try
            {
                // A "0x" prefix selects hex, so "0x1A2B" is sent as 00 1A 2B 00. The hex part needs
                // an even number of hex digits, or nothing is sent and false is returned.
                if (text.Length > 1 && text[0] == '0' && text[1] == 'x')
                {
                    text = text.Substring(2, text.Length - 2);
                    bytes = StringToByteArray("00" + text + "00");
                }
                else
                {
                    // Plain text is framed by NUL bytes, so "AB" is sent as 00 41 42 00.
                    // Characters outside ASCII are encoded as '?'.
                    bytes = Encoding.ASCII.GetBytes(("\0" + text + "\0"));
                }
                
                // Having no output reports returns false. A missing device, bad hex or a failed
                // write also returns false, through the catch.
                if (device.GetMaxOutputReportLength() <= 0)
                    return false;

                device_stream.Write(bytes, 0, bytes.Length);
                
            }
            catch(Exception)
            {
                return false;
            }

            send_flag = true;
            return true;
        }

        /// <summary>
        /// Reads two characters at each even index, so "001A2B00" becomes 00 1A 2B 00. With an odd
        /// length the last Substring throws, and a non-hex pair throws a FormatException.
        /// </summary>
        internal static byte[] StringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }
    }
}
