// Stands in for System.ServiceProcess.ServiceController (Mono's throws NotImplementedException),
// over mono-service: a service is installed when the InstallUtil stand-in wrote its executable's
// path to /var/lib/printerpeer/services/<name>; it runs while mono-service's lock file
// /tmp/<name without spaces>.lock names a live process.
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

namespace System.ServiceProcess
{
	internal class ServiceController
	{
		string name, exe, pid;
		ServiceControllerStatus status;

		public ServiceController(string name) { this.name = name; Refresh(); }

		string LockFile { get { return "/tmp/" + name.Replace(" ", "") + ".lock"; } }

		// Throws when the service is not installed.
		public string ServiceName { get { exe = File.ReadAllText("/var/lib/printerpeer/services/" + name); return name; } }

		public ServiceControllerStatus Status { get { return status; } }

		public void Refresh()
		{
			status = ServiceControllerStatus.Stopped;
			try
			{
				// mono-service writes its pid before OnStart and catches SIGTERM (SigCgt bit 0x4000)
				// once OnStart has returned.
				pid = File.ReadAllText(LockFile).Trim();
				ulong caught = Convert.ToUInt64(Regex.Match(File.ReadAllText("/proc/" + pid + "/status"), @"SigCgt:\s*(\w+)").Groups[1].Value, 16);
				status = (caught & 0x4000) != 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.StartPending;
			}
			catch (IOException)
			{
			}
		}

		public void Start()
		{
			string n = ServiceName;
			Refresh();
			// A lock file left by a service that died would make mono-service refuse to start.
			if (status == ServiceControllerStatus.Stopped) File.Delete(LockFile);
			Process.Start("mono-service", "-l:" + LockFile + " -d:" + Path.GetDirectoryName(exe) + " " + exe);
		}

		public void Stop()
		{
			// SIGTERM makes mono-service run the service's OnStop.
			Refresh();
			if (status == ServiceControllerStatus.Running) Process.Start("kill", pid);
		}

		public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
		{
			DateTime end = DateTime.Now + timeout;
			for (Refresh(); status != desiredStatus; Refresh())
			{
				if (DateTime.Now > end) throw new TimeoutException("The service did not reach the " + desiredStatus + " state.");
				Threading.Thread.Sleep(100);
			}
		}
	}
}
