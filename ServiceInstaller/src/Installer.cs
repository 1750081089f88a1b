using System;
using System.Diagnostics;

namespace ServiceInstaller
{
    class Installer
    {
	    [STAThread]
	    static void Main(string[] args)
	    {
            // The service installer is not a GUI application, so output the usage information in the console
            if (args.Length < 1) {
                Console.WriteLine("Printer Peer Service Installer");
                Console.WriteLine("Copyright (C)2003-2006 John Sample <jsample@mail.example>");
                Console.WriteLine("\nPlease specify action to perform ('install' or 'uninstall')");
                return;
            }

            // Lowercased so that "Install" or "UNINSTALL" match the cases below.
            string action = args[0].ToLowerInvariant();

            // Assume framework is installed in %WINDIR%\Microsoft.NET\Framework\<version>\*
            string installutil_path = System.IO.Path.Combine(System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory(), "InstallUtil.exe");

            // Get the path of PrinterPeerService, all files are installed in the same directory as the installer by the setup project
            string executable_path = AppDomain.CurrentDomain.BaseDirectory + "PrinterPeerService.exe"; 


            string arguments = null;
            switch(action) {
                case "install":
                    // The path is quoted so an install directory containing spaces reaches
                    // InstallUtil as one argument.
                    arguments = "\"" + executable_path + "\"";
                    Console.Write("Installing Printer Peer Service... ");
                    break;
                case "uninstall":
                    // The /u switch makes InstallUtil remove the service instead of registering
                    // it.
                    arguments = "/u \"" + executable_path + "\"";
                    Console.Write("Uninstalling Printer Peer Service... ");
                    break;
                default:
                    Console.WriteLine("Invalid parameter. Nothing to do.");
                    return;
            }

            // Perform the action
            try {
                // InstallUtil is waited for, and its exit code tells whether the action worked;
                // the catch below sees launch failures such as a missing InstallUtil.
                Process InstallUtil = Process.Start(installutil_path,arguments);
                InstallUtil.WaitForExit();
                Console.WriteLine(InstallUtil.ExitCode == 0 ? "Done." : "Error.");
            }
            catch (Exception e) {
                // The exception message is shown before the generic status line so the cause is
                // visible.
                Console.WriteLine(e.Message);
                Console.WriteLine("Error.");
            }
	    }
    }
}
