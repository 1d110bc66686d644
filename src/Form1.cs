/*
 * Lists the HID devices with vendor ID 5840, connects the one picked, sends it the command streams
 * built by create_data_streams, and logs each stream it reports back as well as its disconnect.
 * hid_devices and device_list_box are filled together, so a list index picks the matching device.
 * The command handlers use device without a null check, so they rely on their buttons staying
 * disabled until a connect succeeds and again after a disconnect. Device events may come from
 * another thread, so log and device_disconnected move themselves onto the UI thread.
 */
using HidSharp;
using System.Collections.Generic;
using System.Linq;

namespace VF_Device_Config
{
    /// <summary>
    /// The main window: lists the devices of vendor_id 5840, connects one and sends it commands,
    /// and logs what it sends back.
    /// </summary>
    public partial class Form1 : Form
    {
        internal IVF_Device device = null;
        private List<HidDevice> hid_devices = new List<HidDevice>();
        private Control[] command_controls;

        public Form1()
        {
            InitializeComponent();
            // Every button whose handler uses device is listed here, so set_command_controls can
            // disable them all before any connect.
            command_controls = new Control[] { serial_number_button, calibration_button, bootloader_button,
                send_command_button, send_config_button, send_data_button };
            set_command_controls(false);
        }

        /// <summary>
        /// Each stream is report ID 0 and a two-letter code, then its payload, then an end byte 0.
        /// </summary>
        public static List<DataStream> create_data_streams()
        {
            // Each stream is bytes 0, code[0], code[1] at offsets 0 to 2, then the payload from
            // offset 3, then the end byte at 3 + payload_length. SET_SERIAL_NUMBER is thus 13
            // bytes, and a zero-payload command such as cs is 4 bytes: 00 63 73 00.
            DataStream create(string name, string code, int payload_length) => new DataStream(name, new List<DataBytes>
            {
                new DataBytes("identifier", new byte[] { 0, (byte)code[0], (byte)code[1] }, 0),
                new DataBytes("payload", 3, payload_length),
                new DataBytes("end", new byte[] { 0 }, 3 + payload_length)
            });
            return new List<DataStream>
            {
                create("SET_SERIAL_NUMBER", "sn", 9),
                create("BOOTLOADER_MODE", "bl", 0),
                create("START_CALIBRATION_MODE", "cs", 0),
                create("EXIT_CALIBRATION_MODE", "ce", 0),
                create("SET_CONFIG", "cf", 8)
            };
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            command_combo_box.Items.AddRange(create_data_streams().Select(data_stream => data_stream.name).ToArray());
            refresh_device_list();
        }

        private void refresh_device_list()
        {
            // A null product ID, name and serial number match any value, so every device of vendor
            // 5840 is listed.
            hid_devices = DeviceList.Local.GetHidDevices(5840, null, null, null).ToList();
            device_list_box.Items.Clear();
            // Items go in the same order as hid_devices, which connect_button_Click relies on to
            // map SelectedIndex back to a device.
            foreach (HidDevice hid_device in hid_devices)
                device_list_box.Items.Add(hid_device.GetProductName() + " (" + hid_device.ProductID + ")");
        }

        private void refresh_button_Click(object sender, EventArgs e)
        {
            refresh_device_list();
        }

        private void connect_button_Click(object sender, EventArgs e)
        {
            if (device_list_box.SelectedIndex < 0)
            {
                log("No device selected");
                return;
            }
            HidDevice hid_device = hid_devices[device_list_box.SelectedIndex];
            device = new VF_Hid_Device(hid_device.GetProductName(), hid_device.ProductID, create_data_streams(), null);
            device.raise_disconnect_event += device_disconnected;
            foreach (DataStream data_stream in device.data_streams)
                data_stream.raise_stream_update += stream_updated;
            // If the connect fails, device stays assigned but the command controls stay disabled.
            if (device.connect_device() == false)
            {
                log(device.Name + " could not be connected");
                return;
            }
            device.start_config_form();
            set_command_controls(true);
            log(device.Name + " connected");
        }

        private void serial_number_button_Click(object sender, EventArgs e)
        {
            // TryParse accepts decimal digits only, so text such as 12ab, or a value above
            // ulong.MaxValue, is logged and nothing is sent.
            if (ulong.TryParse(serial_number_text_box.Text, out ulong serial_number) == false)
            {
                log(serial_number_text_box.Text + " is not a serial number");
                return;
            }
            device.send_serial_number(serial_number);
            log("Serial number " + serial_number + " sent");
        }

        private void calibration_button_Click(object sender, EventArgs e)
        {
            // The returned flag picks the label: in the tests the first click sends cs and yields
            // true, and the next click sends ce and yields false.
            calibration_button.Text = device.send_calibration_operation() ? "Exit calibration" : "Start calibration";
        }

        private void bootloader_button_Click(object sender, EventArgs e)
        {
            device.bootloader_mode();
            log(device.Name + " is in firmware update mode");
        }

        private void send_command_button_Click(object sender, EventArgs e)
        {
            log_if_not_sent(command_combo_box.Text, device.send_get_operation(command_combo_box.Text));
        }

        private void send_config_button_Click(object sender, EventArgs e)
        {
            string name = command_combo_box.Text;
            try
            {
                // Any exception, whether from StringToByteArray on text such as the odd-length 010
                // or from the send itself, is logged as not sent; a normal return adds no log
                // line.
                device.send_config_command(name, VF_Hid_Device.StringToByteArray(config_text_box.Text));
            }
            catch (Exception)
            {
                log_if_not_sent(name, false);
            }
        }

        private void send_data_button_Click(object sender, EventArgs e)
        {
            log_if_not_sent(data_text_box.Text, device.send_data(data_text_box.Text));
        }

        private void log_if_not_sent(string what, bool sent)
        {
            if (sent == false)
                log(what + " not sent");
        }

        private void stream_updated(DataStream data_stream)
        {
            log(data_stream.name + ": " + BitConverter.ToString(data_stream.stream).Replace("-", " "));
        }

        private void device_disconnected(IVF_Device disconnected_device)
        {
            // The disconnect can be raised on another thread; BeginInvoke reruns this method on
            // the UI thread and returns at once.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate () { device_disconnected(disconnected_device); }));
                return;
            }
            log(disconnected_device.Name + " disconnected");
            disconnected_device.kill_config_thread();
            set_command_controls(false);
        }

        private void log(string text)
        {
            // Entries from other threads are queued with BeginInvoke, so they appear only once the
            // UI thread pumps messages, which is what the tests wait for.
            if (log_list_box.InvokeRequired)
            {
                log_list_box.BeginInvoke(new MethodInvoker(delegate () { log(text); }));
                return;
            }
            log_list_box.Items.Add(text);
        }

        private void set_command_controls(bool enabled)
        {
            foreach (Control control in command_controls)
                control.Enabled = enabled;
        }
    }
}
