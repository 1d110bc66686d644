/*
 * Shows live values for up to six generic-desktop axes (usage page 1, ids 0x30 to 0x35) as labels
 * stacked inside one group box. add_usage accepts an axis, appends it to hid_usages and adds a
 * matching label, so a usage and its label share one index. add_value finds the incoming usage in
 * hid_usages and passes that index and the decoded value to add_form_value, which writes the label
 * text on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace VF_Device_Config.device_input_elements
{
    public class Axis : DeviceInputElement 
    {
        /// <summary>
        /// Lets init run its group box setup only once per instance.
        /// </summary>
        private bool init_flag = false;
        public List<Label> labels { get; set; } = new List<Label>();
        /// <summary>
        /// check_usage accepts usage_range ids counting up from this first axis usage.
        /// </summary>
        public static Usage usage_base { get; } = new Usage(1, 0x30);
        public static int usage_range { get; } = 6;
        public bool flag = true;
        private void init(int x, int y)
        {
            if (init_flag == true)
            {
                return;
            }
            init_flag = true;
            group_box.Location = new System.Drawing.Point(x, y);
            group_box.Name = "AxisGroupBox";
            group_box.Size = new System.Drawing.Size(200, 75);
            group_box.TabIndex = 1;
            group_box.TabStop = false;
            group_box.Text = "Axes";
        }
        public Axis(int x, int y)
        {
            init(x, y);
        }
        public override void add_usage(Usage usage)
        {
            // Rejects anything outside page 1, ids 0x30 to 0x35, which also keeps the axis_map
            // lookups below from throwing on a missing key.
            if (check_usage(usage) == false)
            {
                return;
            }
            // The usage is added before get_label_location runs because the new label's row is
            // taken from hid_usages.Count().
            hid_usages.Add(usage);
            labels.Add(new Label());
            group_box.Controls.Add(labels.Last());
            labels.Last().AutoSize = true;
            labels.Last().Location = get_label_location();
            labels.Last().Name = axis_map[usage.id] + " Axis: ";
            labels.Last().Size = new System.Drawing.Size(150, 25);
            labels.Last().TabIndex = 5;
            labels.Last().Text = axis_map[usage.id] + " Axis: ";
            group_box_resize();
        }
        private void group_box_resize()
        {
            // Height grows with the label count; with 25-pixel labels, three axes give (25 + 50) *
            // 3 = 225.
            group_box.Size = new Size(200, (labels.Last().Size.Height + 50) * labels.Count());
        }
        private Point get_label_location()
        {
            int x_location = x_offset;
            // Each label sits one row (clearance, 50) below the previous one, so the third axis
            // gets y = 2 * 50 + 35 = 135.
            int y_location = (hid_usages.Count() - 1) * clearance + y_offset;
            return new Point(x_location, y_location);
        }
        public static bool check_usage(Usage usage)
        {
            int index = 0;
            // Compares against ids 0x30 up to 0x35: for (1, 0x32) the loop stops at index 2 and
            // returns true, while (1, 0x36) runs to index 6 and returns false.
            for (; index < usage_range && usage.Equal(new Usage(usage_base.page, (UInt16)(usage_base.id + index))) == false; index++) ;
            return index < usage_range;
        }
        public override bool has_usage(Usage usage)
        {
            int index = 0;
            for (; index < hid_usages.Count() && usage.Equal(hid_usages[index]) == false; index++) ;
            return index < hid_usages.Count();
        }
        public override void add_value(byte[] stream, Usage usage)
        {
            int index = 0;
            // Only the first match is updated, so a usage added twice leaves its second label
            // unchanged; usages not in the list are ignored.
            for(; index < hid_usages.Count() && usage.Equal(hid_usages[index]) == false; index++);
            if(index < hid_usages.Count())
            {
                add_form_value(index, hid_usages[index].get_value_from_stream(stream));
            }
        }
        public override void add_form_value(int index, uint value)
        {
            if(index >= labels.Count())
            {
                return;
            }

            // Values can arrive off the UI thread, so the update is posted with BeginInvoke; the
            // label Name holds the prefix, so "X Axis: " with value 512 becomes "X Axis: 512".
            if (labels[index].InvokeRequired)
            {
                labels[index].BeginInvoke(new MethodInvoker(
                delegate ()
                {
                    labels[index].Text = labels[index].Name + value.ToString();
                }));
                return;
            }
            labels[index].Text = labels[index].Name + value.ToString();
        }
        /// <summary>
        /// Keyed by id alone, so the page check is left to check_usage in add_usage.
        /// </summary>
        public static Dictionary<ushort, string> axis_map = new Dictionary<ushort, string>()
        {
            {0x30, "X"}, 
            {0x31, "Y"}, 
            {0x32, "Z"},
            {0x33, "Rx"},
            {0x34, "Ry"},
            {0x35, "Rz"}
        };
    }
}
