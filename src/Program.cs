/*
 * Loads configuration, runs the launcher form until it closes, then saves configuration. It also
 * holds the downloaded server list and the chosen server shared across forms.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Mir3Launcher;
using ZT.SDK;

namespace Mir3
{
    static class Program
    {
        public const string PatcherFileName = @".\Patcher.exe";
        public const string ClientFileName = @".\Client.exe";
       
        [STAThread]
        static void Main()
        {
            ConfigReader.Load();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new LMain());
            // Reached only after the main form closes normally.
            ConfigReader.Save();
        }

        public static List<ServerInformation> ServerInfos { get; set; } = new List<ServerInformation>();
        public static ServerInformation SelectedServerInfo { get; set; } = new ServerInformation();
    }
}
