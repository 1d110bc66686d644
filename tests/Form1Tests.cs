/*
 * Drives the main window through the harness and checks the bytes each button writes, as
 * space-separated hex lines, and the log lines each action adds. Every output stream starts with
 * report ID 00 and a two-letter ASCII code, and ends with 00.
 */
using System.Linq;
using Xunit;

namespace VF_Device_Config.Tests
{
    public class Form1Tests
    {
        [Fact]
        public void connect_lists_the_device_and_opens_the_input_view()
        {
            using var harness = new Device_Harness();
            // The item text is the product name followed by the product ID in parentheses.
            Assert.Equal("Simulated joystick (1)", harness.form.device_list_box.Items[0]);
            Assert.Equal("Simulated joystick connected", harness.log.Last());
            Assert.True(harness.form.send_data_button.Enabled);
            Assert.True(harness.form.device.form.Visible);
        }

        [Fact]
        public void connect_with_no_device_selected_is_logged()
        {
            using var harness = new Device_Harness(connect: false);
            harness.form.connect_button.PerformClick();
            Assert.Equal("No device selected", harness.log.Last());
            // With no selection, no device is made and the command buttons stay disabled.
            Assert.Null(harness.form.device);
            Assert.False(harness.form.send_data_button.Enabled);
        }

        [Fact]
        public void serial_number_is_sent_most_significant_byte_first()
        {
            using var harness = new Device_Harness();
            harness.form.serial_number_text_box.Text = "72623859790382856";
            harness.form.serial_number_button.PerformClick();
            harness.form.serial_number_text_box.Text = "258";
            harness.form.serial_number_button.PerformClick();
            harness.form.serial_number_text_box.Text = "12ab";
            harness.form.serial_number_button.PerformClick();
            // 72623859790382856 is 0x0102030405060708 and 258 is 0x0102, so the payloads end 01
            // through 08 and 01 02. 12ab sends nothing, which leaves two lines.
            Assert.Equal(new[] { "00 73 6E 01 01 02 03 04 05 06 07 08 00", "00 73 6E 00 00 00 00 00 00 00 01 02 00" },
                harness.output_lines);
            Assert.Equal("12ab is not a serial number", harness.log.Last());
        }

        [Fact]
        public void calibration_starts_then_exits()
        {
            using var harness = new Device_Harness();
            harness.form.calibration_button.PerformClick();
            Assert.Equal("Exit calibration", harness.form.calibration_button.Text);
            harness.form.calibration_button.PerformClick();
            Assert.Equal("Start calibration", harness.form.calibration_button.Text);
            // 63 73 is cs and 63 65 is ce: first the stream that starts calibration, then the one
            // that exits it.
            Assert.Equal(new[] { "00 63 73 00", "00 63 65 00" }, harness.output_lines);
        }

        [Fact]
        public void firmware_update_mode_closes_the_input_view()
        {
            using var harness = new Device_Harness();
            DeviceForm input_view = harness.form.device.form;
            harness.form.bootloader_button.PerformClick();
            Assert.Equal(new[] { "00 62 6C 00" }, harness.output_lines);
            Assert.Equal("Simulated joystick is in firmware update mode", harness.log.Last());
            // Entering firmware update mode also hides the input view.
            Assert.False(input_view.Visible);
        }

        [Fact]
        public void send_command_sends_a_known_stream_and_logs_an_unknown_one()
        {
            using var harness = new Device_Harness();
            harness.form.command_combo_box.Text = "START_CALIBRATION_MODE";
            harness.form.send_command_button.PerformClick();
            harness.form.command_combo_box.Text = "NO_SUCH_COMMAND";
            harness.form.send_command_button.PerformClick();
            harness.form.send_config_button.PerformClick();
            Assert.Equal(new[] { "00 63 73 00" }, harness.output_lines);
            // Skip(1) drops the connected line. The unknown name is logged once by send command
            // and once by send config, which can log only from its catch.
            Assert.Equal(new[] { "NO_SUCH_COMMAND not sent", "NO_SUCH_COMMAND not sent" }, harness.log.Skip(1));
        }

        [Fact]
        public void send_config_fills_the_payload()
        {
            using var harness = new Device_Harness();
            harness.form.command_combo_box.Text = "SET_CONFIG";
            harness.form.config_text_box.Text = "0102030405060708";
            harness.form.send_config_button.PerformClick();
            harness.form.config_text_box.Text = "010";
            harness.form.send_config_button.PerformClick();
            // Eight hex bytes fill the payload between 63 66 and the end 00; the odd-length 010
            // fails to convert and sends nothing.
            Assert.Equal(new[] { "00 63 66 01 02 03 04 05 06 07 08 00" }, harness.output_lines);
            Assert.Equal("SET_CONFIG not sent", harness.log.Last());
        }

        [Fact]
        public void send_data_sends_ascii_or_0x_hex_between_zero_bytes()
        {
            using var harness = new Device_Harness();
            harness.form.data_text_box.Text = "ab";
            harness.form.send_data_button.PerformClick();
            harness.form.data_text_box.Text = "0x1A2B";
            harness.form.send_data_button.PerformClick();
            harness.form.data_text_box.Text = "0x1A2";
            harness.form.send_data_button.PerformClick();
            // Plain text goes out as ASCII, 61 62 for ab; a 0x prefix is read as hex pairs, and an
            // odd digit count sends nothing.
            Assert.Equal(new[] { "00 61 62 00", "00 1A 2B 00" }, harness.output_lines);
            Assert.Equal("0x1A2 not sent", harness.log.Last());
        }

        [Fact]
        public void a_report_carrying_a_stream_identifier_is_logged()
        {
            using var harness = new Device_Harness();
            // Each typed line follows report ID 0 in a zero-padded report. Only the line with the
            // full SET_CONFIG stream is expected to be logged, so the log reaches two entries with
            // that one second.
            harness.input.type("73 6E");
            harness.input.type("63 66 01 02 03 04 05 06 07 08 00");
            harness.wait_for(() => harness.log.Length == 2);
            Assert.Equal("SET_CONFIG: 00 63 66 01 02 03 04 05 06 07 08 00", harness.log[1]);
        }

        [Fact]
        public void end_of_input_is_logged_as_disconnected()
        {
            using var harness = new Device_Harness();
            DeviceForm input_view = harness.form.device.form;
            harness.input.unplug();
            harness.wait_for(() => harness.log.Length == 2);
            Assert.Equal("Simulated joystick disconnected", harness.log[1]);
            Assert.False(harness.form.send_data_button.Enabled);
            Assert.False(input_view.Visible);
        }
    }
}
