/*
 * Polls one printer's spool queue every 100 ms and holds each new job paused until it has been
 * checked against the shared settings. The checks cover unknown users, non-NT clients, printer
 * access, credit, document names and page counts. Failed jobs are cancelled and the rest are
 * resumed. JobPool carries each job across ticks so it is analysed only once. When a job leaves
 * the queue, it is written to PrintLog, its pages and cost are charged to the printer and user
 * records, and the settings are saved and reloaded. Alerts go out as network pop-ups and, when
 * enabled, by email.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Timers;

namespace PrinterControl
{
	public class PrinterMonitor
	{
		private const int PrinterTimerInterval = 100;

		private string PrinterName = string.Empty;
		private string ConnectionString;
		/// <summary>
		/// The busy flag for a pass. It is tested and set under the JobPool lock and cleared in the
		/// finally block of OnTimedEvent.
		/// </summary>
		private bool Processing;
		private Timer PrinterTimer;
		/// <summary>
		/// Holds JobInfo objects matched by JobId, keeping the Analyzed, Denied and JobCost values
		/// between ticks until the job disappears from the queue.
		/// </summary>
		private ArrayList JobPool;
		/// <summary>
		/// The queue snapshot for the current pass only; it is set to null when the pass ends.
		/// </summary>
		private ArrayList CurrentJobs;
		private SettingsManager Settings;
		private Mailer mailer;


		// Declaration of NetMessageBufferSend API call made to create pop-up messages.
		[ DllImport("netapi32.dll", CharSet=CharSet.Unicode)] private static
		extern int NetMessageBufferSend(string ServerName, string TargetName,
										string FromName, Byte[] Message,
										int MessageLength);
        
		public PrinterMonitor(SettingsManager Settings, string PrinterName)
		{
			this.Settings = Settings;
			this.PrinterName = PrinterName;

			Processing = false;

			mailer = new Mailer(Settings.Sett.SMTPServer,
								Settings.Sett.SMTPUserName,
								Settings.Sett.SMTPPassword,
								Settings.Sett.SMTPUseSSL,
								Settings.Sett.SMTPPort);

			JobPool = new ArrayList();
		    try
		    {
		        // The returned list is discarded; a failure to read the queue is logged as a
		        // warning and construction continues.
		        PrinterSpooler.GetJobs(PrinterName);
		    }
		    catch(Exception ex)
		    {
		        LogManager.WriteLine(ex.Message, EventLogEntryType.Warning,
		                             10006);
		    }
			// This is the same database path LogOperations builds, so RecordData writes to the
			// table it cleans and archives.
			ConnectionString =
				"Provider=Microsoft.Jet.OLEDB.4.0; Data Source='" +
				System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
				"PrinterPeer.mdb") + "'";

			PrinterTimer = new Timer();
			PrinterTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
			PrinterTimer.Interval = PrinterTimerInterval;
			PrinterTimer.Enabled = true;
		}
        
		private void OnTimedEvent(object source, ElapsedEventArgs e)
		{
			// The timer fires on pool threads, so the check and the set are made under one lock.
			lock (JobPool)
			{
				if (Processing)
				{
					return;
				}
				Processing = true;
			}
			// A pass that throws (a spooler or database error) still ends in finally, so the next
			// tick runs.
			try
			{
				CurrentJobs = PrinterSpooler.GetJobs(PrinterName);

				// Pause all jobs in queue that have not been analyzed yet.
				foreach(PrinterSpooler.JobInfo JI1 in CurrentJobs)
				{
				    // Found takes the pool entry's Analyzed flag, so a job already pooled but not
				    // yet analysed is paused again. A job analysed on an earlier tick is left
				    // alone.
				    bool Found = false;
					foreach(PrinterSpooler.JobInfo JI2 in JobPool)
					{
						if (JI1.JobId == JI2.JobId)
						{
							Found = JI2.Analyzed;
						}
					}

					if (!Found)
					{
						PrinterSpooler.PauseJob(PrinterName, JI1.JobId);
					}
				}

				// Update job status and add new jobs to the job pool.
				foreach(PrinterSpooler.JobInfo JI1 in CurrentJobs)
				{
					// Jobs whose Status has bit 8 set are not added or updated this tick, though
					// the loop above has still paused them. They join the pool on a later tick
					// once the bit is clear.
					if ((JI1.Status & 8) != 8)
					{
						// Reverse lookup.
						// Allow this boolean to check if object was NOT found.
						bool Found = false;
						for (int i = 0; i < JobPool.Count; i ++)
						{
							PrinterSpooler.JobInfo JI2 =
								(PrinterSpooler.JobInfo)JobPool[i];
							if (JI1.JobId == JI2.JobId)
							{
								// This job already exists in the pool.
								// Update status.
								JI2.Status = JI1.Status;
								JI2.PagesPrinted = JI1.PagesPrinted;
								Found = true;
								break;
							}
						}
					
						if (!Found)
						{
							JobPool.Add(JI1);
						}
					}
				}

				// Analyze jobs.
				for (int i=0; i<JobPool.Count; i++)
				{
					PrinterSpooler.JobInfo JI = (PrinterSpooler.JobInfo)JobPool[i];

					if (!JI.Analyzed)
					{
						_tagPrinterSettings PS = Settings.GetPrinterSettings(JI.PrinterName);
						// For example, CostPerPage 0.05 with 10 pages and 2 copies gives 1.00, and
						// a Duplex value other than 1 makes it 0.50.
						JI.JobCost = PS.CostPerPage * JI.TotalPages * JI.Copies;
						// Any duplex mode other than simplex (1) halves the cost.
						if (JI.Duplex != 1)
						{
							JI.JobCost /= 2;
						}

						// Check if user is known.
						bool KnownUser = Settings.IsKnownUser(JI.UserName);
						if (!KnownUser)
						{
							// Every check sets Denied only if it is still false, so the first
							// failing check supplies DenialReason. Alerts, however, can still fire
							// for later checks.
							if (!JI.Denied && !Settings.Sett.EnableUnknownUserAccess)
							{
								JI.Denied = true;
								JI.DenialReason = "Unknown user.";
							}
							if (Settings.Sett.UnknownUserSendAlert)
							{
								// The alert is sent whenever UnknownUserSendAlert is set, whether
								// or not unknown users are allowed to print.
								string Text = ProcessMessage(Settings.Sett.UnknownUserText,
									JI.PrinterName);
								SendNetworkMessage(JI.HostName, Text);

								if (Settings.Sett.SendUserNotifications)
								{
									SendEmailNotification("To host " + JI.HostName + ": " + Text);
								}
							}
						}

						// Check non-Windows NT clients.
						if (JI.TotalPages == 0 && !JI.Denied
							&& !Settings.Sett.EnableNonWindowsNTClients)
						{
							JI.Denied = true;
							JI.DenialReason = "Non-Windows NT user.";
						}

						// If user is known, check settings.
						if (KnownUser)
						{
							// Check user access rights.
							if (!Settings.HasAccess(JI.UserName, JI.PrinterName) && !JI.Denied)
							{
								JI.Denied = true;
								JI.DenialReason = "Access denied to printer "
									+ JI.PrinterName + ".";
							}
							_tagUserSettings US = Settings.GetUserSettings(JI.UserName);

							// Check user credit.
							if (US.EnableCreditControl && US.Credit < JI.JobCost)
							{
								if (!JI.Denied)
								{
									JI.Denied = true;
									JI.DenialReason = "Current user credit ("
										+ Settings.Sett.GlobalCurrency + " "
										+ US.Credit + ") is less than job cost ("
										+ Settings.Sett.GlobalCurrency + " "
										+ JI.JobCost + ").";
								}

								if (US.CreditSendAlert)
								{
									string Text = ProcessMessage(US.NoCreditText, US,
										JI.PrinterName);
									SendNetworkMessage(JI.HostName, Text);

									if (Settings.Sett.SendUserNotifications)
									{
										SendEmailNotification("To host " + JI.HostName + ": " + Text);
									}
								}
							}

							// Check filenames.
							if (US.EnableFilenameControl)
							{
								string Filename = string.Empty;
								bool Found = false;
							
								foreach (string s in US.Filenames)
								{
									// Matching is a case-insensitive substring test, and the first
									// entry in list order that matches is named in the denial
									// reason.
									if (JI.Document.ToLower().IndexOf(s.ToLower()) != -1)
									{
										Found = true;
										Filename = s;
										break;
									}
								}

								if (Found)
								{
									// With FilenameDenyPrinting off, a match only sends the alert.
									if (!JI.Denied && US.FilenameDenyPrinting)
									{
										JI.Denied = true;
										JI.DenialReason = "Document names containing "
											+ Filename + " are not allowed.";
									}
								
									if (US.FilenameSendAlert)
									{
										string Text = ProcessMessage(US.FilenameMessageText, US,
											JI.PrinterName);
										SendNetworkMessage(JI.HostName, Text);

										if (Settings.Sett.SendUserNotifications)
										{
											SendEmailNotification("To host " + JI.HostName + ": " + Text);
										}
									}
								}
							}

							// Check page count.
							if (US.EnablePageCountControl
								&& (JI.Copies * JI.TotalPages) > US.PageCountThreshold
								&& !JI.Denied)
							{
								if (US.PageCountDenyPrinting)
								{
									JI.Denied = true;
									JI.DenialReason = "Number of pages is greater than the configured "
										+ US.PageCountThreshold + " page threshold.";
								}

								if (US.PageCountSendAlert)
								{
									string Text = ProcessMessage(US.PageCountMessageText, US,
										JI.PrinterName);
									SendNetworkMessage(JI.HostName, Text);
								
									if (Settings.Sett.SendUserNotifications)
									{
										SendEmailNotification("To host " + JI.HostName + ": " + Text);
									}
								}
							}
						}

						// Check if job was denied due to any settings.
						if (JI.Denied)
						{
							// The cancelled job stays in the pool, marked Analyzed and Denied, and
							// is logged when it disappears from the queue.
							PrinterSpooler.CancelJob(JI.PrinterName, JI.JobId);
						}

						JI.Analyzed = true;
					}
				}

				// Resume analyzed jobs.
				foreach(PrinterSpooler.JobInfo JI in CurrentJobs)
				{
					// This reads the flags on the CurrentJobs entries. A job added to the pool
					// this tick is the same object, so its analysis result is visible here.
					if (JI.Analyzed && !JI.Denied)
					{
						PrinterSpooler.ResumeJob(JI.PrinterName, JI.JobId);
					}
				}

				// Remove finished jobs from pool.
				for (int i=0; i<JobPool.Count; i++)
				{
					PrinterSpooler.JobInfo JI = (PrinterSpooler.JobInfo)JobPool[i];
					bool Exists = false;
					foreach(PrinterSpooler.JobInfo JI2 in CurrentJobs)
					{
						if (JI.JobId == JI2.JobId)
						{
							Exists = true;
							break;
						}
					}
					// If the job has finished (ie - no longer in the queue), remove from pool.
					if (!Exists)
					{
						// Every finished job is logged, denied or not, before any counters change.
						RecordData(JI);

						// Set the number of pages printed:
						// Printer record:
						int Index = Settings.GetPrinterIndex(JI.PrinterName);
						if (Index != -1 && !JI.Denied)
						{
							_tagPrinterSettings PS = Settings.Sett.Printers[Index];
							// Pages are counted as TotalPages times Copies, not from PagesPrinted.
							// Denied jobs add nothing.
							PS.PagesPrinted += (uint)(JI.TotalPages * JI.Copies);
						}

						// User record:
						Index = Settings.GetUserIndex(JI.UserName);
						if (Index != -1 && !JI.Denied)
						{
							_tagUserSettings US = Settings.Sett.Users[Index];
							// When credit is below the cost, nothing is deducted.
							if (US.EnableCreditControl && US.Credit >= JI.JobCost)
							{
								US.Credit -= JI.JobCost;
							}
							US.PagesPrinted += (uint)(JI.TotalPages * JI.Copies);

							// The low-credit alert depends only on the threshold and
							// LowCreditSendAlert, not on EnableCreditControl.
							if (US.Credit < US.LowCreditThreshold && US.LowCreditSendAlert)
							{
								string Text = ProcessMessage(US.LowCreditText, US,
	                                string.Empty);
								SendNetworkMessage(JI.HostName, Text);

								if (Settings.Sett.SendUserNotifications)
								{
									SendEmailNotification("To host " + JI.HostName + ": " + Text);
								}
							}
						}
						// Saving before reloading keeps this job's counter changes. The reload
						// runs once for each finished job, and the printer and user objects are
						// looked up again afterwards.
						Settings.SaveToFile();
						Settings.LoadFromFile();

						JobPool.RemoveAt(i);
					}
				}
			}
			finally
			{
				// Runs even when the pass throws, so the Processing flag is cleared and the next
				// tick can run.
				CurrentJobs = null;
				Processing = false;
			}
		}

		private void SendNetworkMessage(string Host, string Message)
		{
			// Leading backslashes are removed, so "\\PC01" becomes "PC01".
			Host = Host.TrimStart('\\');

			UnicodeEncoding encoding = new UnicodeEncoding();
			byte[] EncodedMessage = encoding.GetBytes(Message);
			// The length is in bytes of UTF-16, two per character for most text. The log entry is
			// written whatever NetMessageBufferSend returns.
			int EncodedMessageLength = encoding.GetByteCount(Message);
			NetMessageBufferSend(null, Host, null, EncodedMessage,
				EncodedMessageLength);
			LogManager.WriteLine("Message '" + Message + "' was sent to host " + Host + ".",
								 EventLogEntryType.Information, 11015);
		}

		private void SendEmailNotification(string Message)
		{
			// The SMTP settings are reapplied before every send, so values changed by a settings
			// reload take effect without a new Mailer.
			mailer.SetSMTPServer(Settings.Sett.SMTPServer,
								 Settings.Sett.SMTPUserName,
								 Settings.Sett.SMTPPassword,
								 Settings.Sett.SMTPUseSSL,
								 Settings.Sett.SMTPPort);
			
			mailer.SendMessage(Settings.Sett.UserNotificationsEmailAddress,
							   "Printer Peer Notification", Message);
		}

		private string ProcessMessage(string Message, _tagUserSettings UserSettings,
									  string PrinterName)
		{
			// A new NumberFormatInfo formats numbers culture-independently with '.' as the decimal
			// separator, so 2.5 never appears as "2,5".
			Message = Message.Replace("%CURRENT_CREDIT%",
				UserSettings.Credit.ToString(new NumberFormatInfo()));
			Message = Message.Replace("%CREDIT_THRESHOLD%",
				UserSettings.LowCreditThreshold.ToString(new NumberFormatInfo()));
			Message = Message.Replace("%PAGECOUNT_THRESHOLD%",
				UserSettings.PageCountThreshold.ToString(new NumberFormatInfo()));
			Message = Message.Replace("%PRINTER%", PrinterName);
			return Message;
		}
		
		private string ProcessMessage(string Message, string PrinterName)
		{
			// Used for unknown-user text. A blank user settings object stands in, so any credit or
			// threshold placeholders take that object's values.
			return ProcessMessage(Message, new _tagUserSettings(string.Empty), PrinterName);
		}

		private void RecordData(PrinterSpooler.JobInfo ji)
		{
			// If pages printed is greater than total pages, set
			// pages printed (which is not accurate) to total pages.
			if (ji.PagesPrinted > ji.TotalPages)
			{
				ji.PagesPrinted = ji.TotalPages;
			}

			// The unchecked cast turns negative hash codes into large positive ones; for example,
			// -1 becomes 4294967295.
			ji.Hash = unchecked((uint)(ji.PrinterName
				+ ji.UserName + ji.Submitted.ToLocalTime()).GetHashCode());
			
			string DuplexMode = string.Empty;

			// Duplex values other than 1, 2 and 3 are stored as "N/A", though they still halved
			// JobCost during analysis.
			switch (ji.Duplex)
			{
				case 1:
					DuplexMode = "Simplex";
					break;
				case 2:
					DuplexMode = "Vertical";
					break;
				case 3:
					DuplexMode = "Horizontal";
					break;
				default:
					DuplexMode = "N/A";
					break;
			}

			OleDbConnection Conn = new OleDbConnection(ConnectionString);

			// Numbers are concatenated into the SQL and strings go through parameters. JobCost
			// uses a new NumberFormatInfo, so its decimal point stays '.' in the SQL text on any
			// culture.
			string SQL = "INSERT INTO PrintLog (Hash, PrinterName, MachineName, "
				+ "UserName, Document, DataType, Priority, TotalPages, "
				+ "PagesPrinted, JobSize, Copies, PrintQuality, Color, "
				+ "Duplex, Submitted, Denied, DenialReason, JobCost) VALUES ("
				+ ji.Hash + ", ?, ?, ?, ?, ?, "
				+ ji.Priority + ", "
				+ ji.TotalPages + ", " + ji.PagesPrinted + ", "
				+ ji.JobSize + ", " + ji.Copies + ", "
				+ ji.PrintQuality + ", "
				+ ((ji.Color == 2) ? 1 : 0)
				+ ", ?, ?, "
				+ (ji.Denied ? 1 : 0) + ", ?, "
				+ ji.JobCost.ToString(new NumberFormatInfo()) + ")";

			Conn.Open();
			OleDbCommand OLECom = new OleDbCommand(SQL, Conn);
			// OLE DB parameters are positional and must follow the order of the '?' markers.
			OLECom.Parameters.AddWithValue("@PrinterName", ji.PrinterName ?? string.Empty);
			OLECom.Parameters.AddWithValue("@MachineName", ji.HostName ?? string.Empty);
			OLECom.Parameters.AddWithValue("@UserName", ji.UserName ?? string.Empty);
			OLECom.Parameters.AddWithValue("@Document", ji.Document ?? string.Empty);
			OLECom.Parameters.AddWithValue("@DataType", ji.DataType ?? string.Empty);
			OLECom.Parameters.AddWithValue("@Duplex", DuplexMode);
			// Whole seconds, as Jet's Date/Time column takes them.
			OLECom.Parameters.AddWithValue("@Submitted", ji.Submitted.ToLocalTime().AddMilliseconds(-ji.Submitted.Millisecond));
			OLECom.Parameters.AddWithValue("@DenialReason", ji.DenialReason ?? string.Empty);

			try
			{
				// A failed insert is only logged, so the caller still updates counters and removes
				// the job from the pool.
				OLECom.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				LogManager.WriteLine(ex.Message,
						EventLogEntryType.Error, 10005);
			}
			OLECom.Connection.Close();
        }
    }
}
