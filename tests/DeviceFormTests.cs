using System.Linq;
using System.Windows.Forms;
using VF_Device_Config.device_input_elements;
using Xunit;

namespace VF_Device_Config.Tests
{
    public class DeviceFormTests
    {
        [Fact]
        public void input_view_follows_the_reports()
        {
            using var harness = new Device_Harness();
            DeviceForm input_view = harness.form.device.form;
            Label[] labels = input_view.Controls.Find("AxisGroupBox", false).Single().Controls.Cast<Label>().ToArray();
            Control hat = input_view.Controls.Find("HatSwitchGroupBox", false).Single();
            Control[] buttons = input_view.Controls.Find("ButtonsGroupBox", false).Single().Controls.Cast<Control>().ToArray();

            // The buttons byte 05 sets bits 0 and 2 and the hat is 3. X, Y and Z follow as
            // little-endian 16-bit values 0x0010, 0x0020 and 0x0030, that is 16, 32 and 48.
            harness.input.type("05 03 10 00 20 00 30 00");
            harness.wait_for(() => labels[2].Text == "Z Axis: 48" && buttons[0].Visible);
            Assert.Equal(new[] { "X Axis: 16", "Y Axis: 32", "Z Axis: 48" }, labels.Select(label => label.Text));
            Assert.Equal(new[] { 3 }, Enumerable.Range(0, 8).Where(index => ((CheckBox)hat.Controls[index]).Checked));
            Assert.Equal(new[] { 0, 2 }, Enumerable.Range(0, 8).Where(index => buttons[index].Visible));

            // 80 leaves only button 8 (index 7) set, the hat is 6, and the X bytes 00 01 read as
            // 256.
            harness.input.type("80 06 00 01 02 00 03 00");
            harness.wait_for(() => labels[2].Text == "Z Axis: 3" && !buttons[0].Visible);
            Assert.Equal(new[] { "X Axis: 256", "Y Axis: 2", "Z Axis: 3" }, labels.Select(label => label.Text));
            Assert.Equal(new[] { 6 }, Enumerable.Range(0, 8).Where(index => ((CheckBox)hat.Controls[index]).Checked));
            Assert.Equal(new[] { 7 }, Enumerable.Range(0, 8).Where(index => buttons[index].Visible));
        }
    }
}
