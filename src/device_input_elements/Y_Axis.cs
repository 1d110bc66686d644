/*
 * Shows a single Y-axis label in its own group box at a fixed spot. It overrides none of the value
 * methods, so the base no-ops leave the text at "Axis Y: ".
 */
using System.Windows.Forms;
using System.Drawing;

namespace VF_Device_Config.device_input_elements
{
    public class Y_Axis : DeviceInputElement
    {
        public Label label { get; set; } = new Label();
        /// <summary>
        /// Packs page 1 in the upper 16 bits and id 0x31 in the lower, the layout that Usage.map
        /// splits back into (1, 0x31).
        /// </summary>
        public static uint hid_usage { get; set; } = 0x10031;
        
        /// <summary>
        /// Lets init run its setup only once per instance.
        /// </summary>
        private bool init_flag = false;
        private void init(int x, int y)
        {
            if (init_flag == true)
            {
                return;
            }
            init_flag = true;
            group_box.Controls.Add(label);
            label.AutoSize = true;
            label.Location = get_label_location();
            label.Name = "label";
            label.Size = new System.Drawing.Size(150, 25);
            label.TabIndex = 5;
            label.Text = "Axis Y: ";
            group_box.Location = new System.Drawing.Point(x, y);
            group_box.Name = "AxisGroupBox";
            group_box.Size = new System.Drawing.Size(200, 75);
            group_box.TabIndex = 1;
            group_box.TabStop = false;
            group_box.Text = "Y Axis";
        }
        public Y_Axis(int x, int y, uint hid_usage)
        {
            init(x, y);
        }
        private Point get_label_location()
        {
            // Places the label at the shared base offsets, (45, 35).
            int x_location = x_offset;
            int y_location = y_offset;
            
            return new Point(x_location, y_location);
        }
    }
}
