/*
 * Base class for the input panels: each owns a group box and the list of HID usages it displays,
 * and the virtual members are no-op defaults that the panels override. The layout offsets are
 * static and writable, so changing one moves every panel that reads it.
 */
using HidSharp.Reports.Input;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VF_Device_Config.device_input_elements
{
    public class DeviceInputElement : IDeviceInputElement
    {
        //Internal
        public GroupBox group_box {  get; set; } = new GroupBox();
        public List<Usage> hid_usages { get; set; } = new List<Usage>();

        /*Statics*/
        public static int x_offset = 45;
        public static int y_offset = 35;
        public static int clearance = 50;
        
        /*Just virual functions*/
        public virtual void print_data(HidSharp.Reports.DataItem item) { }
        public virtual void add_usage(Usage usage) { }
        public virtual bool has_usage(Usage usage) { return false; }
        public virtual void add_value(byte[] stream, Usage usage) { }
        public virtual void add_form_value(int index, uint value) { }

        /*Events*/
        public void raise_event(IDeviceInputElement element, int index, uint value)
        {
            // With no subscribers the event is null, and invoking it would throw.
            if (raise_data_update != null)
            {
                raise_data_update(element, index, value);
            }
        }

        //Public
        public delegate void data_update_event(IDeviceInputElement element, int usage_index, uint value);
        public event data_update_event? raise_data_update;
    }
}
