/*
 * Holds the per-printer and per-user settings that are stored in the settings file. Both are
 * classes so a list element changed through its reference changes in the list too. A new user can
 * be created as a copy of a default user, with a fresh name, page count zero and separate lists.
 */
using System;
using System.Collections.Generic;

namespace PrinterControl
{
	/// <summary>
	/// One monitored printer. A class, so that list elements change in place.
	/// </summary>
	public class _tagPrinterSettings
	{
		public string PrinterName;
		public bool Local;
		public double CostPerPage;
		public uint PagesPrinted;

		public _tagPrinterSettings()
		{
			PrinterName = string.Empty;
		}

		/// <summary>
		/// Cost per page and the printed page count start at 0.
		/// </summary>
		public _tagPrinterSettings(string PrinterName, bool local)
		{
			this.PrinterName = PrinterName;
			this.Local = local;
		}
	}

	/// <summary>
	/// One user's credit, document name, page count and printer access settings.
	/// </summary>
	public class _tagUserSettings
	{
		public string UserName;
		public uint PagesPrinted;

		public bool EnableCreditControl;
		public double Credit;
		public double LowCreditThreshold;
		public bool CreditSendAlert;
		public bool LowCreditSendAlert;
		public string NoCreditText;
		public string LowCreditText;
		public bool EnableAutoCredit;
		public bool AutoCreditReset;
		public double AutoCreditAmount;
		public int AutoAdjustDays;
		public DateTime NextAdjustDate;

		public bool EnableFilenameControl;
		public List<string> Filenames;
		public bool FilenameDenyPrinting;
		public bool FilenameSendAlert;
		public string FilenameMessageText;

		public bool EnablePageCountControl;
		public int PageCountThreshold;
		public bool PageCountDenyPrinting;
		public bool PageCountSendAlert;
		public string PageCountMessageText;

		public List<string> DeniedPrinters;

		public _tagUserSettings() : this(string.Empty)
		{
		}

		/// <summary>
		/// Texts start empty and the lists start empty rather than null, so code reading them needs
		/// no null checks; NextAdjustDate starts at the creation time.
		/// </summary>
		public _tagUserSettings(string UserName)
		{
			this.UserName = UserName;
			NoCreditText = LowCreditText = FilenameMessageText = PageCountMessageText = string.Empty;
			NextAdjustDate = DateTime.Now;
			Filenames = new List<string>();
			DeniedPrinters = new List<string>();
		}

		/// <summary>
		/// A new user takes the default user's settings.
		/// </summary>
		public _tagUserSettings(string UserName, _tagUserSettings Defaults)
		{
			// Copies every public field by value; list fields copy only the reference, so both
			// lists are replaced below to keep this user from sharing them with Defaults.
			foreach (System.Reflection.FieldInfo fi in typeof(_tagUserSettings).GetFields())
			{
				fi.SetValue(this, fi.GetValue(Defaults));
			}
			// Name and page count are set after the copy so the copy does not overwrite them.
			this.UserName = UserName;
			PagesPrinted = 0;
			Filenames = new List<string>(Defaults.Filenames);
			DeniedPrinters = new List<string>(Defaults.DeniedPrinters);
		}
	}
}
