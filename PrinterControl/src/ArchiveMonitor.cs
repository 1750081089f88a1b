using System;
using System.Diagnostics;
using System.Timers;

namespace PrinterControl
{
	/// <summary>
	/// Archives the print log as the Archiving tab sets it, at the beginning of each period.
	/// </summary>
	public class ArchiveMonitor
	{
		private const int TimerInterval = 60000; // One minute.

		private Timer ArchiveTimer;
		private SettingsManager Settings;

		public ArchiveMonitor(SettingsManager Settings)
		{
			this.Settings = Settings;

			ArchiveTimer = new Timer();
			ArchiveTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
			ArchiveTimer.Interval = TimerInterval;
			ArchiveTimer.Enabled = true;
		}

		private void OnTimedEvent(object source, ElapsedEventArgs e)
		{
			ArchiveTimer.Enabled = false;

			try
			{
				new LogOperations().ArchiveLog(Settings.Sett.ArchivingType, Settings.Sett.ExportArchivedLog);
			}
			catch (Exception ex)
			{
				LogManager.WriteLine("Error archiving the print log: " + ex.Message,
									 EventLogEntryType.Error, 10031);
			}

			ArchiveTimer.Enabled = true;
		}
	}
}
