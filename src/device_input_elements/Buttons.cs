/*
 * Tracks a block of page-9 button usages and shows each pressed button by making its PictureBox
 * visible. The constructor takes the given usage's id as the button count and its position as the
 * bit offset of the first button, building one one-bit usage per button. set_usage_form_element
 * must supply a PictureBox for a button before its state shows; until then add_form_value skips
 * that slot.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using HidSharp.Reports;

namespace VF_Device_Config.device_input_elements
{
    public class Buttons : DeviceInputElement
    {
        public PictureBox[]? check_boxes { get; set; }
        private bool init_flag = false;
        /// <summary>
        /// Instance field that hides the base class's static clearance, so buttons sit 20 pixels
        /// apart.
        /// </summary>
        public int clearance = 20; 
        
        private Point get_check_location(int index)
        {
            // All buttons share one row; button 3 lands at x = 3 * 20 + 45 = 105.
            int x_location =  index * clearance + x_offset;
            int y_location =  y_offset;
            

            return new Point(x_location, y_location);
        }

        private void init(int x, int y, Usage usage)
        {
            if(init_flag == true)
            {
                return;
            }
            init_flag = true;


            for(int index = 0; index < check_boxes.Count(); index++)
            {
                // Button ids start at 1 and each bit follows the previous one, so button index 10
                // with a base position of 16 reads bit 26.
                hid_usages.Add(new Usage(9, Convert.ToUInt16(index + 1)));
                hid_usages[index].position = usage.position + index;
                hid_usages[index].length = 1;
            }
            group_box.Location = new Point(x, y);
            group_box.Name = "ButtonsGroupBox";
            group_box.Size = new System.Drawing.Size(200, 75);
            group_box.TabIndex = 1;
            group_box.TabStop = false;
            group_box.Text = "Buttons";
        }
        public Buttons(int x, int y, Usage usage) 
        { 
            // usage.id serves as the number of buttons here; an id of 0 builds no buttons.
            check_boxes = new PictureBox[usage.id];
            init(x, y, usage);
        }
        public static Usage usage_base { get; } = new Usage(9, 0);
        public static int usage_range { get; } = 0xffff;
        public override void print_data(HidSharp.Reports.DataItem item)
        {
            byte[] buffer = new byte[1] { 0 };
            item.ReadLogical(buffer, 0, 0);
        }
        public static bool check_usage(Usage usage)
        {
            int index = 0;
            // Accepts any page-9 usage with an id below 0xffff, scanning linearly through up to
            // 65535 candidates.
            for(; index < usage_range && usage.Equal(new Usage(usage_base.page, (UInt16)(usage_base.id + index))) == false; index++) ;
            return index < usage_range;
        }
        public override bool has_usage(Usage usage)
        {
            // True for any button usage, not only those built for this instance.
            return check_usage(usage);
        }
        public override void add_value(byte[] stream, Usage usage)
        {
            int index = 0;
            uint value = 0;
            for (; index < hid_usages.Count(); index++)
            {
                // A one-bit field inside a byte comes back as its whole byte, so the bit is
                // shifted out by index % 8; this matches the button's bit when the base position
                // is a multiple of 8, e.g. bit 26 is bit 2 of byte 3.
                value = (hid_usages[index].get_value_from_stream(stream) >> (index % 8)) & 1;
                add_form_value(index, value);
            }
        }
        public override void add_form_value(int index, uint value)
        {
            if(check_boxes[index] == null)
            {
                return;   
            }

            if (check_boxes[index].InvokeRequired)
            {
                // A failing BeginInvoke, such as on a control with no window handle yet, is
                // swallowed and that update is dropped.
                try
                {
                    check_boxes[index].BeginInvoke(new MethodInvoker(
                    delegate ()
                    {
                    check_boxes[index].Visible = Convert.ToBoolean(value);
                    }));
                }
                catch
                {

                }
                return;
            }
            check_boxes[index].Visible = Convert.ToBoolean(value);

        }

        public void set_usage_form_element(PictureBox pictureBox, uint button_number)
        {
            // button_number must be below the button count or the array store throws.
            check_boxes[button_number] = pictureBox;
            group_box.Controls.Add(pictureBox);
            pictureBox.Location = get_check_location((int)button_number);
        }
    }
}
