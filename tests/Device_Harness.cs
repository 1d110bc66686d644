using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VF_Device_Config;
using VF_Device_Sim;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VF_Device_Config.Tests
{
    /// <summary>
    /// Lines typed to the stand-in device; ReadLine waits for the next one, and null is the end of input.
    /// </summary>
    public class Device_Input : TextReader
    {
        private BlockingCollection<string> lines = new BlockingCollection<string>();
        public void type(string line) => lines.Add(line);
        public void unplug() => lines.CompleteAdding();
        public override string ReadLine() => lines.TryTake(out string line, Timeout.Infinite) ? line : null;
    }

    /// <summary>
    /// The main window over the stand-in device, shown as the program shows it.
    /// </summary>
    public class Device_Harness : IDisposable
    {
        public Device_Input input = new Device_Input();
        private StringWriter output = new StringWriter();
        public Form1 form;

        public Device_Harness(bool connect = true)
        {
            ThreadPool.SetMinThreads(32, 32);
            // Installed before Show, because Show raises Load, which reads the device list that
            // SelectedIndex 0 then picks from.
            Sim_Hid_Device.install(input, TextWriter.Synchronized(output));
            form = new Form1();
            form.Show();
            if (connect)
            {
                form.device_list_box.SelectedIndex = 0;
                form.connect_button.PerformClick();
            }
        }

        public string[] output_lines => output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        public string[] log => form.log_list_box.Items.Cast<string>().ToArray();

        public void wait_for(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (condition() == false)
            {
                Assert.True(DateTime.Now < end, "timed out");
                // DoEvents runs the BeginInvoke calls queued from the read thread, so log and view
                // updates show up; the condition fails the test after 10 seconds.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Dispose()
        {
            foreach (Form open_form in Application.OpenForms.Cast<Form>().ToArray())
                open_form.Dispose();
        }
    }
}
