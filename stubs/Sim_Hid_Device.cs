// Stand-in for the USB HID game controller, which this machine does not have: a joystick with
// 8 buttons, a hat switch and X, Y, Z axes, plugged in under HidSharp. Input reports come from a
// TextReader as lines of hex bytes, output reports go to a TextWriter the same way, and the end
// of the input is the device being unplugged.
using HidSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VF_Device_Sim
{
    public class Sim_Hid_Device : HidDevice
    {
        public const int REPORT_LENGTH = 65;
        private TextReader input;
        private TextWriter output;

        private static readonly byte[] report_descriptor =
        {
            0x05, 0x01, 0x09, 0x04, 0xA1, 0x01,             // Generic Desktop, Joystick, Collection (Application)
            0x05, 0x09, 0x19, 0x01, 0x29, 0x08,             // Buttons 1 to 8
            0x15, 0x00, 0x25, 0x01, 0x75, 0x01, 0x95, 0x08, 0x81, 0x02,  // 1 bit each, Input
            0x05, 0x01, 0x09, 0x39, 0x15, 0x00, 0x25, 0x07, // Hat switch, logical 0 to 7
            0x75, 0x08, 0x95, 0x01, 0x81, 0x42,             // 8 bits, Input (null state)
            0x15, 0x00, 0x27, 0xFF, 0xFF, 0x00, 0x00, 0x75, 0x10, 0x95, 0x01,  // 16-bit axes
            0x09, 0x30, 0x81, 0x02,                         // X, Input
            0x09, 0x31, 0x81, 0x02,                         // Y, Input
            0x09, 0x32, 0x81, 0x02,                         // Z, Input
            0x75, 0x08, 0x95, 0x38, 0x81, 0x01,             // 56 constant bytes: 64-byte input report
            0x06, 0x00, 0xFF, 0x09, 0x01, 0x15, 0x00, 0x26, 0xFF, 0x00,
            0x75, 0x08, 0x95, 0x40, 0x91, 0x02,             // 64-byte output report
            0xC0
        };

        public Sim_Hid_Device(TextReader input, TextWriter output)
        {
            this.input = input;
            this.output = output;
        }

        /// <summary>
        /// Makes a list holding this device HidSharp's DeviceList.Local, whose setter is private.
        /// </summary>
        public static void install(TextReader input, TextWriter output)
        {
            typeof(DeviceList).GetProperty("Local").GetSetMethod(true)
                .Invoke(null, new object[] { new Sim_Device_List(new Sim_Hid_Device(input, output)) });
        }

        public override string DevicePath => "sim-joystick";
        public override int VendorID => 5840;
        public override int ProductID => 1;
        public override int ReleaseNumberBcd => 0x100;
        public override string GetFileSystemName() => DevicePath;
        public override string GetProductName(GetStringFlags flags) => "Simulated joystick";
        public override byte[] GetRawReportDescriptor() => report_descriptor;
        public override int GetMaxInputReportLength() => REPORT_LENGTH;
        public override int GetMaxOutputReportLength() => REPORT_LENGTH;
        public override int GetMaxFeatureReportLength() => 0;

        protected override DeviceStream OpenDeviceDirectly(OpenConfiguration openConfig)
        {
            return new Sim_Hid_Stream(this, input, output);
        }
    }

    public class Sim_Hid_Stream : HidStream
    {
        private TextReader input;
        private TextWriter output;

        public Sim_Hid_Stream(HidDevice device, TextReader input, TextWriter output) : base(device)
        {
            this.input = input;
            this.output = output;
        }

        /// <summary>
        /// One line of hex bytes is one report after its report ID 0; the rest of it stays zero.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            string line = input.ReadLine();
            if (line == null)
                throw new IOException("The device was unplugged.");
            byte[] report = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                                .Select(hex => Convert.ToByte(hex, 16)).ToArray();
            Array.Clear(buffer, offset, count);
            Array.Copy(report, 0, buffer, offset + 1, Math.Min(report.Length, count - 1));
            return count;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            output.WriteLine(BitConverter.ToString(buffer, offset, count).Replace("-", " "));
            output.Flush();
        }

        public override void GetFeature(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override void SetFeature(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override int ReadTimeout { get; set; } = System.Threading.Timeout.Infinite;
        public override int WriteTimeout { get; set; } = System.Threading.Timeout.Infinite;
    }

    public class Sim_Device_List : DeviceList
    {
        private Device device;

        public Sim_Device_List(Device device)
        {
            this.device = device;
        }

        public override IEnumerable<Device> GetAllDevices() => new[] { device };
        public override bool AreDriversBeingInstalled => false;
    }
}
