// Stands in for the .NET Framework's InstallUtil.exe: InstallUtil [/u] "assembly" runs the
// assembly's [RunInstaller(true)] installers (Mono's ServiceInstaller does nothing in them) and
// registers each service they name for the ServiceController stand-in: the file
// /var/lib/printerpeer/services/<service name> holds the service's executable path.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Reflection;

class InstallUtil
{
	static void Main(string[] args)
	{
		bool uninstall = args[0].ToLower() == "/u";
		string path = Path.GetFullPath(args[args.Length - 1]), dir = "/var/lib/printerpeer/services";
		Directory.CreateDirectory(dir);
		foreach (Type t in Assembly.LoadFrom(path).GetTypes())
		{
			RunInstallerAttribute a = (RunInstallerAttribute)Attribute.GetCustomAttribute(t, typeof(RunInstallerAttribute));
			if (a == null || !a.RunInstaller) continue;
			Installer installer = (Installer)Activator.CreateInstance(t);
			installer.Context = new InstallContext(null, new string[0]);
			if (uninstall) installer.Uninstall(null); else installer.Install(new Hashtable());
			foreach (Installer i in installer.Installers)
			{
				System.ServiceProcess.ServiceInstaller si = i as System.ServiceProcess.ServiceInstaller;
				if (si == null) continue;
				string file = Path.Combine(dir, si.ServiceName);
				if (uninstall) File.Delete(file); else File.WriteAllText(file, path);
				Console.WriteLine("{0} {1}.", si.ServiceName, uninstall ? "uninstalled" : "installed");
			}
		}
	}
}
