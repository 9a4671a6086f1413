// Stand-in for Outlook's program: registers add-ins (--install, --uninstall) or opens the main window.
using System;
using System.IO;
using System.Windows.Forms;

namespace OutlookHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string mailbox = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mailbox.json"), version = null;
            for (int i = 0; i < args.Length; i += 2)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                if (value == null) return Usage();
                switch (args[i])
                {
                    case "--install": AddinHost.Install(value); return 0;
                    case "--uninstall": AddinHost.Uninstall(value); return 0;
                    case "--mailbox": mailbox = value; break;
                    case "--version": version = value; break;
                    default: return Usage();
                }
            }
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.Run(new ExplorerWindow(mailbox, version));
            return 0;
        }

        static int Usage()
        {
            Console.Error.WriteLine("OutlookHost [--install DLL | --uninstall DLL | [--mailbox FILE] [--version X.Y.Z.W]]");
            return 2;
        }
    }
}
