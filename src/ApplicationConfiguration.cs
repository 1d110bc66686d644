namespace VF_Device_Config
{
    /// <summary>
    /// The .NET 6 Windows Forms SDK generates this class; net48 does not, so Program.Main finds it here.
    /// </summary>
    internal static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
