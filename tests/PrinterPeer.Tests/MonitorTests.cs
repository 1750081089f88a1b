/*
 * Runs single timer passes of the credit and report monitors, and a direct send through Mailer,
 * against SmtpSink. Tick calls the private OnTimedEvent directly, so each pass runs synchronously
 * and no timer is needed. Each test uses its own empty temp settings file. Each test then reloads
 * that file into a second SettingsManager to prove the pass also saved its changes.
 */
using System;
using System.IO;
using System.Reflection;
using PrinterControl;
using Xunit;
using static PrinterPeer.Tests.Reflect;

namespace PrinterPeer.Tests
{
	public class MonitorTests
	{
		private static void Tick(object monitor)
		{
			// Both OnTimedEvent arguments are null, and the handler is expected to ignore its
			// sender and event args.
			Call(monitor, "OnTimedEvent", null, null);
		}

		private static SettingsManager NewSettings()
		{
			// GetTempFileName creates an empty file, so each test starts from its own settings
			// file.
			return new SettingsManager(Path.GetTempFileName());
		}

		[Fact]
		public void MailerDeliversTheMessage()
		{
			SmtpSink sink = new SmtpSink();
			Mailer mailer = new Mailer("127.0.0.1", string.Empty, string.Empty, false, sink.Port);
			Assert.True(mailer.SendMessage("admin@example.org", "Printer Peer Notification", "Hello there"));
			// Result blocks until the sink has handled QUIT or the connection closes, then yields
			// the whole transcript.
			string mail = sink.Received.Result;
			Assert.Contains("RCPT TO:<admin@example.org>", mail);
			Assert.Contains("Printer Peer Notification", mail);
			Assert.Contains("Hello there", mail);
		}

		[Fact]
		public void AutomaticCreditIsResetOrRaisedOnlyWhenDueAndEnabled()
		{
			SettingsManager sm = NewSettings();
			DateTime past = DateTime.Now.AddDays(-1);
			// Every user starts with credit 3, an auto amount of 10 and a 30-day period. Only the
			// enabled flag, the reset flag and the next date vary.
			Func<string, bool, bool, DateTime, _tagUserSettings> user = (name, enabled, reset, next) =>
			{
				_tagUserSettings us = new _tagUserSettings(name, sm.Sett.UserDefaultSettings);
				us.Credit = 3; us.EnableAutoCredit = enabled; us.AutoCreditReset = reset;
				us.AutoCreditAmount = 10; us.AutoAdjustDays = 30; us.NextAdjustDate = next;
				sm.Sett.Users.Add(us);
				return us;
			};
			_tagUserSettings resetUser = user("reset", true, true, past);
			_tagUserSettings raiseUser = user("raise", true, false, past);
			_tagUserSettings notDue = user("notdue", true, false, DateTime.Now.AddDays(1));
			_tagUserSettings disabled = user("disabled", false, false, past);

			Tick(new CreditMonitor(sm));

			// Reset sets the credit to the amount: 3 becomes 10. Raise adds the amount: 3 + 10 =
			// 13. Users not yet due or disabled keep 3.
			Assert.Equal(10, resetUser.Credit);
			Assert.Equal(13, raiseUser.Credit);
			// The next date moves 30 days on from the old due date, not from the time of the pass.
			Assert.Equal(past.AddDays(30), raiseUser.NextAdjustDate);
			Assert.Equal(3, notDue.Credit);
			Assert.Equal(3, disabled.Credit);
			SettingsManager saved = new SettingsManager(GetFile(sm));
			saved.LoadFromFile();
			Assert.Equal(13, saved.GetUserSettings("raise").Credit);
		}

		[Fact]
		public void ReportIsMailedOnlyOnceItsIntervalIsDueAndHoldsTheLoggedJobs()
		{
			LogTests.FixBaseDirectory();
			new LogOperations().CleanUpLog();
			LogTests.Record("Quarterly.doc", DateTime.UtcNow);
			SmtpSink sink = new SmtpSink();
			SettingsManager sm = NewSettings();
			sm.Sett.SendReport = true;
			sm.Sett.SendReportEmailAddress = "boss@example.org";
			sm.Sett.SMTPServer = "127.0.0.1";
			sm.Sett.SMTPPort = sink.Port;
			sm.Sett.SendReportInterval = 7;
			// Six days ago with a 7-day interval is not yet due. On the first tick, Wait(500)
			// returning false shows that no mail arrived within half a second.
			sm.Sett.ReportLastSent = DateTime.Now.AddDays(-6);
			ReportMonitor rm = new ReportMonitor(sm);

			Tick(rm);
			Assert.False(sink.Received.Wait(500));

			// Exactly seven days ago meets the interval, so the second tick sends the report
			// containing the logged job.
			DateTime due = DateTime.Now.AddDays(-7);
			sm.Sett.ReportLastSent = due;
			Tick(rm);
			string mail = sink.Received.Result;
			Assert.Contains("RCPT TO:<boss@example.org>", mail);
			Assert.Contains("Quarterly.doc", mail);
			Assert.True(sm.Sett.ReportLastSent > due);
			SettingsManager saved = new SettingsManager(GetFile(sm));
			saved.LoadFromFile();
			Assert.Equal(sm.Sett.ReportLastSent, saved.Sett.ReportLastSent);
		}

		private static string GetFile(SettingsManager sm)
		{
			return Get<string>(sm, "SettingsFile");
		}
	}
}
