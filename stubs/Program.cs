// Launcher for the program without hardware: plugs the simulated joystick in over standard input
// and standard output, then starts the program's own entry point, so the real main window opens.
using System;
using VF_Device_Config;

namespace VF_Device_Sim
{
    internal static class Program
    {
        [STAThread]
        static void Main()
        {
            Sim_Hid_Device.install(Console.In, Console.Out);
            typeof(Form1).Assembly.EntryPoint.Invoke(null, null);
        }
    }
}
