/*
 * Once a second, checks for a witness file in the program folder. When the file exists, it reloads
 * the shared settings from file, deletes the witness and logs each step. The timer is paused
 * during the check.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Timers;

namespace PrinterControl
{
	public class SettingsMonitor
	{
		private const int TimerInterval = 1000; // One second.

		private Timer SettingsTimer;
		private SettingsManager Settings;

		public SettingsMonitor(SettingsManager Settings)
		{
			this.Settings = Settings;
			
			SettingsTimer = new Timer();
			SettingsTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
			SettingsTimer.Interval = TimerInterval;
			SettingsTimer.Enabled = true;
		}
		
		private void OnTimedEvent(object source, ElapsedEventArgs e)
		{
			SettingsTimer.Enabled = false;

			// Only the file's existence is used as the signal; its contents are never read.
			string WitnessFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "$$$witness.____");
			if (File.Exists(WitnessFile))
			{
				// Reload the settings file.
				try
				{
					Settings.LoadFromFile();
				}
				catch(Exception ex)
				{
					LogManager.WriteLine("Error loading settings: " + ex.Message, 
										 EventLogEntryType.Error, 10025);
				}
				
				// This message is logged even when the load above failed.
				LogManager.WriteLine("Settings have been modified, the service has reloaded them.",
									 EventLogEntryType.Information, 10017);

				try
				{
					// If the delete fails, the file remains, and the reload repeats on every tick
					// until it is removed.
					File.Delete(WitnessFile);
				}
				catch(Exception ex)
				{
					LogManager.WriteLine("Error trying to delete the settings witness file: " +
										 ex.Message,
															EventLogEntryType.Error, 10018);
				}
			}
	
			SettingsTimer.Enabled = true;
		}
	}
}
