/*
 * Checks once a minute whether the print log report is due and mails it when it is. The whole
 * PrintLog table, oldest submission first, is built into an HTML report and sent to the configured
 * address with the configured SMTP settings. Only a successful send moves ReportLastSent forward
 * and saves the settings file.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Timers;

namespace PrinterControl
{
	/// <summary>
	/// Mails the HTML report of the print log every SendReportInterval days after ReportLastSent,
	/// when "Send HTML report" is on.
	/// </summary>
	public class ReportMonitor
	{
		private const int TimerInterval = 60000; // One minute.

		private Timer ReportTimer;
		private SettingsManager Settings;

		public ReportMonitor(SettingsManager Settings)
		{
			this.Settings = Settings;

			ReportTimer = new Timer();
			ReportTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
			ReportTimer.Interval = TimerInterval;
			ReportTimer.Enabled = true;
		}

		private void OnTimedEvent(object source, ElapsedEventArgs e)
		{
			// The timer is stopped while the handler runs so a slow query or send cannot start a
			// second run; it restarts at the end.
			ReportTimer.Enabled = false;

			PrinterPeerSettings Sett = Settings.Sett;
			// With ReportLastSent at 10:00 on day 1 and SendReportInterval 7, the report goes out
			// on the first tick at or after 10:00 on day 8.
			if (Sett.SendReport && DateTime.Now >= Sett.ReportLastSent.AddDays(Sett.SendReportInterval))
			{
				try
				{
					DataSet ds = new DataSet();
					new OleDbDataAdapter("SELECT * FROM PrintLog ORDER BY Submitted", new LogOperations().ConnectionString).Fill(ds, "PrintLog");
					string Report = ReportBuilder.HtmlReport.Build(ds.Tables["PrintLog"], Sett.GlobalCurrency);

					Mailer mailer = new Mailer(Sett.SMTPServer, Sett.SMTPUserName, Sett.SMTPPassword,
											   Sett.SMTPUseSSL, Sett.SMTPPort);
					// A failed send keeps ReportLastSent unchanged, so the report is tried again
					// on the next tick a minute later.
					if (mailer.SendMessage(Sett.SendReportEmailAddress, "Printer Peer Report", Report))
					{
						Sett.ReportLastSent = DateTime.Now;
						Settings.SaveToFile();
						LogManager.WriteLine("The report was sent to " + Sett.SendReportEmailAddress + ".",
											 EventLogEntryType.Information, 10027);
					}
				}
				catch (Exception ex)
				{
					LogManager.WriteLine("Error building the report: " + ex.Message,
										 EventLogEntryType.Error, 10028);
				}
			}

			ReportTimer.Enabled = true;
		}
	}
}
