/*
 * Defines the settings object serialized to XML under the PrinterPeerSettings root. It holds the
 * printer and user lists, a default user template, and options for archiving, unknown users, SMTP,
 * notifications and reports. The constructor fills in defaults. The console password is stored as
 * an uppercase hex SHA-1 digest of its UTF-16 bytes, set through a write-only property and checked
 * by AuthenticatePassword.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace PrinterControl
{
	/// <summary>
	/// The order matters: LogOperations.ArchiveLog uses the value as an array index, so atDaily
	/// through atYearly must stay 0 to 3 and atNone must stay last.
	/// </summary>
	public enum _tagArchivingTypes : int
	{
		atDaily,
		atWeekly,
		atMonthly,
		atYearly,
		atNone
	}

	[XmlRoot("PrinterPeerSettings")]
	public class PrinterPeerSettings
	{
		[XmlArray]
		public List<_tagPrinterSettings> Printers;

		[XmlArray]
		public List<_tagUserSettings> Users;
		public _tagUserSettings UserDefaultSettings;
		public _tagArchivingTypes ArchivingType;
		public bool ExportArchivedLog;
		public bool EnableUnknownUserAccess;
		public bool UnknownUserSendAlert;
		public string UnknownUserText;
		public bool EnableNonWindowsNTClients;
		public string GlobalCurrency;
		
		
		// Notification settings
		public string LoginPasswordHash;
		public string SMTPServer;
		public string SMTPUserName;
		public string SMTPPassword;
		public bool SMTPUseSSL;
		public int SMTPPort;
		public bool SendUserNotifications;
		public string UserNotificationsEmailAddress;
		public bool SendReport;
		public string SendReportEmailAddress;
		public int SendReportInterval;
        public DateTime ReportLastSent;

		public PrinterPeerSettings()
		{
			Printers = new List<_tagPrinterSettings>();

			Users = new List<_tagUserSettings>();
            ArchivingType = _tagArchivingTypes.atNone;
			ExportArchivedLog = false;
                              
			EnableUnknownUserAccess = false;
			UnknownUserSendAlert = true;
			UnknownUserText = "PRINTING DENIED: You are not authorized to print on %PRINTER%.";

            EnableNonWindowsNTClients = false;

			GlobalCurrency = "USD";
			// This runs through the property's setter, so LoginPasswordHash starts as the digest
			// of an empty input.
			PrinterPeerLoginPassword = string.Empty;
			SendUserNotifications = false;
			SendReport = false;
			SendReportInterval = 7;
            ReportLastSent = DateTime.Now;
			SMTPPort = 25;

			// Set default values.
			SetDefaultUserSettings();
		}
        
		private void SetDefaultUserSettings()
		{
			UserDefaultSettings = new _tagUserSettings("[Default User]");
			UserDefaultSettings.EnableCreditControl = false;
			UserDefaultSettings.Credit = 5;
			UserDefaultSettings.LowCreditThreshold = 1.5;
			UserDefaultSettings.CreditSendAlert = true;
			UserDefaultSettings.LowCreditSendAlert = true;
			UserDefaultSettings.EnableAutoCredit = false;
			UserDefaultSettings.AutoCreditReset = true;
			UserDefaultSettings.AutoCreditAmount = 1;
			UserDefaultSettings.AutoAdjustDays = 30;
			// With EnableAutoCredit on, a NextAdjustDate of now is already due at CreditMonitor's
			// next pass.
			UserDefaultSettings.NextAdjustDate = DateTime.Now;

			UserDefaultSettings.EnablePageCountControl = false;
			UserDefaultSettings.PageCountThreshold = 20;
			UserDefaultSettings.PageCountSendAlert = true;
			UserDefaultSettings.PageCountDenyPrinting = false;

			UserDefaultSettings.EnableFilenameControl = false;
			UserDefaultSettings.FilenameSendAlert = true;
			UserDefaultSettings.FilenameDenyPrinting = true;

			UserDefaultSettings.PageCountMessageText = "WARNING: This job exceeds %PAGECOUNT_THRESHOLD% pages which is the maximum allowable for a single job.";
			UserDefaultSettings.FilenameMessageText = "PRINTING DENIED: You tried to print a restricted document.";
			// These texts name USD directly rather than using GlobalCurrency; the %...%
			// placeholders are filled by PrinterMonitor.ProcessMessage.
			UserDefaultSettings.NoCreditText = "PRINTING DENIED: Your current credit is USD %CURRENT_CREDIT% and is not enough to print this document.";
			UserDefaultSettings.LowCreditText = "WARNING: Your current credit is USD %CURRENT_CREDIT%.";
		}
        
		/// <summary>
		/// XmlSerializer only writes public properties that have both get and set, so this
		/// write-only property is not stored and only LoginPasswordHash reaches the file.
		/// </summary>
		public string PrinterPeerLoginPassword
		{
			set
			{
				LoginPasswordHash = HashPassword(value);
			}
		}

		public bool AuthenticatePassword(string Password)
		{
			// This is an exact, case-sensitive string comparison, which works because HashPassword
			// always produces uppercase hex.
			return (HashPassword(Password) == LoginPasswordHash);
		}

		// Anybody with access to the settings file may modify the password and gain access to
		// the Administration Console.  The password is stored using one-way encryption to
		// mitigate this risk.

		// The password is encoded in Unicode (using the UnicodeEncoding class) and hashed
		// using SHA-1.

		private string HashPassword(string Password)
		{
			UnicodeEncoding encoding = new UnicodeEncoding();
			
            SHA1 sha1 = new SHA1CryptoServiceProvider();
            byte[] hash = sha1.ComputeHash(encoding.GetBytes(Password));

            string hashCode = "";
			for (int i=0; i<hash.Length; i++)
			{
				// In order to properly hash a string, the result must be converted to hex base.
				string hex = Convert.ToString(hash[i], 16).ToUpper();
				// Convert.ToString gives one digit for bytes below 16, such as 0x0A giving "A",
				// which is padded to "0A". Each byte then yields two characters, 40 in all for
				// SHA-1's 20 bytes.
				if (hex.Length == 1)
				{
					hex = "0" + hex;
				}
				hashCode += hex;
			}

			return hashCode;
		}
	}
}
