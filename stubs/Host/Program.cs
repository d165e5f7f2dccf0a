// Stand-in for the host program: starts the main window.
using System;
using System.IO;
using System.ServiceProcess;
using System.Windows.Forms;

namespace Host
{
    public static class Program
    {
        /// <summary>Options: --project-dir DIR (where new projects go), --service-running NAME (marks a service running).</summary>
        [STAThread]
        public static void Main(string[] args)
        {
            string directory = Directory.GetCurrentDirectory();
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--project-dir")
                    directory = args[++i];
                else if (args[i] == "--service-running")
                    ServiceController.RunningServices.Add(args[++i]);
            }
            Application.EnableVisualStyles();
            Application.Run(new MainForm(new HostEnvironment(directory)));
        }
    }
}
