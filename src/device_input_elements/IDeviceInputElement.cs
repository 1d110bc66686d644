/*
 * Contract for an input element that collects HID usages, takes values from a byte stream per
 * usage or by index, shows them in a GroupBox, and raises DeviceInputElement's update event.
 */
using System.Collections.Generic;

using VF_Device_Config;

namespace VF_Device_Config.device_input_elements
{
    public interface IDeviceInputElement
    {
        public event DeviceInputElement.data_update_event raise_data_update;

        public System.Windows.Forms.GroupBox group_box { get; set; }

        public List<Usage> hid_usages { get; set; }

        public void add_usage(Usage usage);

        public bool has_usage(Usage usage);

        public void add_value(byte[] stream, Usage usage);

        public void add_form_value(int index, uint value);


    }
}
