using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using VF_Device_Config.device_input_elements;

namespace VF_Device_Config
{
    /// <summary>
    /// The live input view: one element per kind of input item in the device's report descriptor,
    /// side by side, each updated from the reports that read_callback hands in.
    /// </summary>
    public class DeviceForm : Form
    {
        private List<DeviceInputElement> elements = new List<DeviceInputElement>();
        private Axis axis = null;
        private const int element_width = 210;

        public DeviceForm()
        {
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(640, 250);
            this.Name = "DeviceForm";
            this.Text = "Device input";
        }

        public void add_device_usage_element(uint usage, int position, int bits)
        {
            Usage hid_usage = new Usage();
            hid_usage.map(usage);
            hid_usage.position = position;
            hid_usage.length = bits;

            int x = 10 + elements.Count * element_width;
            if (Axis.check_usage(hid_usage))
            {
                if (axis == null)
                {
                    axis = new Axis(x, 10);
                    add_element(axis);
                }
                axis.add_usage(hid_usage);
            }
            else if (HatSwitch.check_usage(hid_usage))
            {
                add_element(new HatSwitch(x, 10, hid_usage));
            }
            else if (Buttons.check_usage(hid_usage))
            {
                Buttons buttons = new Buttons(x, 10, hid_usage);
                for (uint index = 0; index < hid_usage.id; index++)
                {
                    PictureBox picture_box = new PictureBox();
                    picture_box.BackColor = Color.DarkRed;
                    picture_box.Name = "button_" + (index + 1);
                    picture_box.Size = new System.Drawing.Size(12, 12);
                    buttons.set_usage_form_element(picture_box, index);
                }
                add_element(buttons);
            }
        }

        private void add_element(DeviceInputElement element)
        {
            elements.Add(element);
            Controls.Add(element.group_box);
        }

        /// <summary>
        /// The button boxes are shown with the form, so that their handles are made on this thread
        /// and the read thread's updates are marshalled to it; then they hide until pressed.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            foreach (Buttons buttons in elements.OfType<Buttons>())
                foreach (PictureBox picture_box in buttons.check_boxes)
                    picture_box.Visible = false;
        }

        public void parse_data_stream(byte[] stream, uint usage)
        {
            Usage hid_usage = new Usage();
            hid_usage.map(usage);
            foreach (DeviceInputElement element in elements)
            {
                if (element.has_usage(hid_usage))
                    element.add_value(stream, hid_usage);
            }
        }
    }
}
