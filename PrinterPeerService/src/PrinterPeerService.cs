/*
 * Runs as a service that loads settings from a file next to the executable, checks the first
 * configured printer, and then starts five background threads. Each thread builds one monitor
 * object around the same SettingsManager and then sleeps forever. OnStart returns early, before
 * any thread starts, if the config file is missing, no printers are listed, or the printer check
 * throws. OnStop aborts whichever threads exist and are still alive. The small container classes
 * carry constructor arguments into each thread, because ThreadStart takes no parameters.
 */
using System;
using System.ServiceProcess;
using System.Threading;
using PrinterControl;

namespace PrinterPeerService
{
	public class PrinterPeerService : System.ServiceProcess.ServiceBase
	{
		private System.ComponentModel.Container components = null;
		private Thread PeerThread;
		private Thread SettingsThread;
		private Thread ArchiveThread;
		private Thread ReportThread;
		private Thread CreditThread;
		/// <summary>
		/// One SettingsManager instance is shared by the service and every thread container; it is
		/// null if loading never got as far as construction.
		/// </summary>
		private volatile SettingsManager Settings;

		public PrinterPeerService()
		{
			InitializeComponent();
		}

		// The main entry point for the process
		static void Main()
		{
			System.ServiceProcess.ServiceBase[] ServicesToRun;
	
			// The process hosts exactly this one service.
			ServicesToRun = new System.ServiceProcess.ServiceBase[] { new PrinterPeerService() };

			System.ServiceProcess.ServiceBase.Run(ServicesToRun);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ServiceName = "Printer Peer Service";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Set things in motion so your service can do its work.
		/// </summary>
		protected override void OnStart(string[] args)
		{
			LogManager.WriteLine("Printer Peer service is starting.", System.Diagnostics.EventLogEntryType.Information, 10021);

			// Resolves the file next to the executable rather than against the process working
			// directory (mono-service's base directory has no trailing separator).
			string SettingsFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterPeer.config");

			// Only FileNotFoundException is handled here; any other exception from the constructor
			// or LoadFromFile escapes OnStart.
			try
			{
				Settings = new SettingsManager(SettingsFile);
				Settings.LoadFromFile();
			}
			catch (System.IO.FileNotFoundException)
			{
				LogManager.WriteLine("No configuration file found. Please check that file PrinterPeer.config exists and is readable.", System.Diagnostics.EventLogEntryType.Warning, 10001);
				return;
			}

			// With an empty printer list, no threads are started and OnStop later finds every
			// thread field still null.
			if (Settings.Sett.Printers.Count == 0)
			{
				LogManager.WriteLine("No printers specified. There's nothing to do.", System.Diagnostics.EventLogEntryType.Warning, 10002);
				return;
			}

			// start monitor thread - only the first printer for now
			_tagPrinterSettings ps = Settings.Sett.Printers[0];
			// Any printers after index 0 are ignored.
			PrinterMonitorThreadDataContainer PMTDC = new PrinterMonitorThreadDataContainer(Settings, ps.PrinterName);
			// Any exception in this block, whether from GetJobs or from creating and starting the
			// thread, is reported as a missing printer. Returning here skips the settings,
			// archive, report and credit threads.
			try
			{
				// The monitor itself is built on its thread, so the printer is opened here first.
				PrinterSpooler.GetJobs(ps.PrinterName);
				PeerThread = new Thread(new ThreadStart(PMTDC.ThreadProc));
				PeerThread.Start();
			}
			catch (Exception)
			{
				LogManager.WriteLine("Could not find printer '" + ps.PrinterName + "'.", System.Diagnostics.EventLogEntryType.Warning, 10003);
				return;
			}
			LogManager.WriteLine("Monitoring printer '" + ps.PrinterName + "'.", System.Diagnostics.EventLogEntryType.Information, 10004);

			// start settings thread
			SettingsThreadDataContainer STDC = new SettingsThreadDataContainer(Settings);
			// The remaining threads start only after the monitor thread has started successfully,
			// and in this order.
			SettingsThread = new Thread(new ThreadStart(STDC.ThreadProc));
			SettingsThread.Start();
			LogManager.WriteLine("Spawned settings control thread.", System.Diagnostics.EventLogEntryType.Information, 10016);

			// start archive thread
			ArchiveThreadDataContainer ATDC = new ArchiveThreadDataContainer(Settings);
			ArchiveThread = new Thread(new ThreadStart(ATDC.ThreadProc));
			ArchiveThread.Start();

			// start report thread
			ReportThreadDataContainer RTDC = new ReportThreadDataContainer(Settings);
			ReportThread = new Thread(new ThreadStart(RTDC.ThreadProc));
			ReportThread.Start();

			// start credit thread
			CreditThreadDataContainer CTDC = new CreditThreadDataContainer(Settings);
			CreditThread = new Thread(new ThreadStart(CTDC.ThreadProc));
			CreditThread.Start();

			LogManager.WriteLine("Printer Peer service has started.", System.Diagnostics.EventLogEntryType.Information, 10022);
		}

		/// <summary>
		/// Stop this service.
		/// </summary>
		protected override void OnStop()
		{
			LogManager.WriteLine("Printer Peer service is stopping.", System.Diagnostics.EventLogEntryType.Information, 10023);
			
			// The null checks matter because OnStart can return before some or all of the threads
			// were created.
			if ((PeerThread != null) && PeerThread.IsAlive)
			{
				PeerThread.Abort();
			}

			if ((SettingsThread != null) && SettingsThread.IsAlive)
			{
				SettingsThread.Abort();
			}

			if ((ArchiveThread != null) && ArchiveThread.IsAlive)
			{
				ArchiveThread.Abort();
			}

			if ((ReportThread != null) && ReportThread.IsAlive)
			{
				ReportThread.Abort();
			}

			if ((CreditThread != null) && CreditThread.IsAlive)
			{
				CreditThread.Abort();
			}

			LogManager.WriteLine("Printer Peer service has stopped.", System.Diagnostics.EventLogEntryType.Information, 10024);
		}
	}

	/// <summary>
	/// Holds the printer name and settings for the monitor thread.
	/// </summary>
	internal class PrinterMonitorThreadDataContainer
	{
		SettingsManager Settings;
		string PrinterName = String.Empty;
		PrinterMonitor pm;

		public PrinterMonitorThreadDataContainer(SettingsManager Settings, string PrinterName)
		{
			this.Settings = Settings;
			this.PrinterName = PrinterName;
			pm = null;
		}

		public void ThreadProc()
		{
			// Storing the monitor in a field keeps it reachable while the thread runs.
			pm = new PrinterMonitor(Settings, PrinterName);
			// The thread has no loop of its own. It parks here until OnStop aborts it, so any work
			// must come from the monitor object.
			Thread.Sleep(Timeout.Infinite);
		}
	}

	internal class SettingsThreadDataContainer
	{
		SettingsManager Settings;
		SettingsMonitor sm;

		public SettingsThreadDataContainer(SettingsManager Settings)
		{
			this.Settings = Settings;
			sm = null;
		}

		public void ThreadProc()
		{
			// Built on its own thread rather than in OnStart, so construction happens off the
			// service control thread.
			sm = new SettingsMonitor(Settings);
			Thread.Sleep(Timeout.Infinite);
		}
	}

	internal class ArchiveThreadDataContainer
	{
		SettingsManager Settings;
		ArchiveMonitor am;

		public ArchiveThreadDataContainer(SettingsManager Settings)
		{
			this.Settings = Settings;
		}

		public void ThreadProc()
		{
			// Same pattern as the other containers: construct the monitor once, keep a reference,
			// then sleep until aborted.
			am = new ArchiveMonitor(Settings);
			Thread.Sleep(Timeout.Infinite);
		}
	}

	internal class ReportThreadDataContainer
	{
		SettingsManager Settings;
		ReportMonitor rm;

		public ReportThreadDataContainer(SettingsManager Settings)
		{
			this.Settings = Settings;
		}

		public void ThreadProc()
		{
			// The report monitor receives the same shared SettingsManager as every other thread.
			rm = new ReportMonitor(Settings);
			Thread.Sleep(Timeout.Infinite);
		}
	}

	internal class CreditThreadDataContainer
	{
		SettingsManager Settings;
		CreditMonitor cm;

		public CreditThreadDataContainer(SettingsManager Settings)
		{
			this.Settings = Settings;
		}

		public void ThreadProc()
		{
			// The credit thread is the last one started, so it is skipped whenever any earlier
			// step in OnStart returns early.
			cm = new CreditMonitor(Settings);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
