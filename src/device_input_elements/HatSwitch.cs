/*
 * Shows an eight-way hat switch (usage page 1, id 0x39) as eight checkboxes set in a ring, with
 * the box for the current direction checked. The constructor stores the report usage and builds
 * the boxes once; add_value then decodes that stored usage from each report and checks at most one
 * box. AutoCheck is off, so only add_form_value changes the boxes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace VF_Device_Config.device_input_elements
{
    public class HatSwitch : DeviceInputElement
    {
        /// <summary>
        /// Sized from the static check_number, which is already set when this instance initializer
        /// runs.
        /// </summary>
        public CheckBox[] check_boxes = new CheckBox[check_number];
        private bool init_flag = false;
        /*Statics*/
        public static int clearance = 50;
        public static int check_number = 8;
        private Usage _usage;
        private Point get_check_location(int index)
        {
            int x_location = x_offset;
            int y_location = y_offset;

            // Index 0 is top middle and the indices run clockwise: 1 top right, 2 middle right, 3
            // bottom right, 4 bottom middle, 5 bottom left, 6 middle left, 7 top left. With
            // offsets 45 and 35, index 3 lands at (145, 135); any other index stays at the
            // top-left spot.
            switch(index)
            {
                case 0:
                    {
                        x_location += clearance;
                        break;
                    }
                case 1:
                    {
                        x_location += clearance * 2;
                        break;
                    }
                case 2:
                    {
                        x_location += clearance * 2;
                        y_location += clearance;
                        break;
                    }
                case 3:
                    {
                        x_location += clearance * 2;
                        y_location += clearance * 2;
                        break;
                    }
                case 4:
                    {
                        x_location += clearance;
                        y_location += clearance * 2;
                        break;
                    }
                case 5:
                    {
                        y_location += clearance * 2;
                        break;
                    }
                case 6:
                    {
                        y_location += clearance;
                        break;
                    }
                case 7:
                    {
                        break;
                    }
            }
            
            return new Point(x_location, y_location);
        }
        private void init(int x, int y)
        {
            if(init_flag == true)
            {
                return;
            }
            init_flag = true;
            for(int index = 0; index < check_boxes.Count(); index++)
            {
                check_boxes[index] = new CheckBox();
                group_box.Controls.Add(check_boxes[index]);
                // Keeps a user click from changing the displayed state.
                check_boxes[index].AutoCheck = false;
                check_boxes[index].AutoSize = true;
                check_boxes[index].Location = get_check_location(index);
                check_boxes[index].Name = "check_box_" + index.ToString();
                check_boxes[index].Size = new System.Drawing.Size(15, 14);
                check_boxes[index].TabIndex = 4;
                check_boxes[index].UseVisualStyleBackColor = true;
            }
            group_box.Location = new Point(x, y);
            group_box.Name = "HatSwitchGroupBox";
            group_box.Size = new System.Drawing.Size(200, 172);
            group_box.TabIndex = 1;
            group_box.TabStop = false;
            group_box.Text = "HatSwitch";
        }

        public static Usage usage_base { get; } = new Usage(1, 0x39);
        /// <summary>
        /// Only usage (1, 0x39) is accepted.
        /// </summary>
        public static int usage_range { get; } = 1;
        public static bool check_usage(Usage usage)
        {
            int index = 0;
            for (; index < usage_range && usage.Equal(new Usage(usage_base.page, (UInt16)(usage_base.id + index))) == false; index++) ;
            return index < usage_range;
        }
        public override bool has_usage(Usage usage)
        {
            // True for the hat usage regardless of the usage this instance was built with.
            return check_usage(usage);
        }
       
        public HatSwitch(int x, int y, Usage usage)
        {
            _usage = usage;
            init(x, y);
        }
        public override void add_value(byte[] stream, Usage usage)
        {
            // The usage argument is ignored; the value comes from the constructor's usage and is
            // read again on each pass. A value of 2 checks only box 2 and clears the rest, while a
            // value of 8 or more, including a whole byte that carries other set bits, clears all
            // eight.
            for (int index = 0; index < check_number; index++)
            {
                if (_usage.get_value_from_stream(stream) == index)
                {
                    add_form_value(index, 1);
                    continue;
                }
                add_form_value(index, 0);
            }
        }
        public override void add_form_value(int index, uint value)
        {
            // Reports can arrive off the UI thread, so the change is posted with BeginInvoke.
            if (check_boxes[index].InvokeRequired) 
            {
                check_boxes[index].BeginInvoke(new MethodInvoker(
                delegate ()
                {
                    check_boxes[index].Checked = Convert.ToBoolean(value);
                }));
                return;
            }
            check_boxes[index].Checked = Convert.ToBoolean(value);
        }
    }
}
