/*
 * Owns the settings object Sett and moves it to and from an XML file with XmlSerializer. Load and
 * save take the same lock, so the two never run at once through one instance. The lookup methods
 * search Sett's printer and user lists by exact, case-sensitive name and return -1 or null when
 * nothing matches.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace PrinterControl
{
	/// <summary>
	/// Holds the settings (Sett) and reads or writes them as XML in the settings file.
	/// </summary>
	public class SettingsManager
	{
		private string SettingsFile;
		/// <summary>
		/// Loading replaces Sett with a new object, so anything holding the old Sett keeps the
		/// earlier values.
		/// </summary>
		private readonly object FileLock = new object();
		public PrinterPeerSettings Sett;

		public SettingsManager(string SettingsFile)
		{
			this.SettingsFile = SettingsFile;
			Sett = new PrinterPeerSettings();
		}

		public void LoadFromFile()
		{
			lock (FileLock)
			{
				if (!File.Exists(SettingsFile))
				{
					// A missing file is an error here; callers that accept defaults check
					// File.Exists first.
					throw new FileNotFoundException("Settings file not found.", SettingsFile);
				}
				XmlSerializer XS = new XmlSerializer(typeof(PrinterPeerSettings));
				using (StreamReader SR = new StreamReader(SettingsFile))
				{
					Sett = (PrinterPeerSettings)XS.Deserialize(SR);
				}
			}
		}

		public void SaveToFile()
		{
			lock (FileLock)
			{
				XmlSerializer XS = new XmlSerializer(typeof(PrinterPeerSettings));
				// Passing false overwrites the whole file rather than appending to it.
				using (StreamWriter SW = new StreamWriter(SettingsFile, false))
				{
					XS.Serialize(SW, Sett);
				}
			}
		}

		public int GetPrinterIndex(string PrinterName)
		{
			// Returns the first match when names repeat, and -1 when none matches.
			return Sett.Printers.FindIndex(p => p.PrinterName == PrinterName);
		}

		public int GetUserIndex(string UserName)
		{
			return Sett.Users.FindIndex(u => u.UserName == UserName);
		}

		public _tagPrinterSettings GetPrinterSettings(string PrinterName)
		{
			int Index = GetPrinterIndex(PrinterName);
			return (Index == -1) ? null : Sett.Printers[Index];
		}

		public _tagUserSettings GetUserSettings(string UserName)
		{
			int Index = GetUserIndex(UserName);
			return (Index == -1) ? null : Sett.Users[Index];
		}

		public bool IsKnownUser(string UserName)
		{
			return GetUserIndex(UserName) != -1;
		}

		/// <summary>
		/// A printer named in the user's DeniedPrinters is denied.
		/// </summary>
		public bool HasAccess(string UserName, string PrinterName)
		{
			_tagUserSettings US = GetUserSettings(UserName);
			// Unknown users have no access to any printer.
			return US != null && !US.DeniedPrinters.Contains(PrinterName);
		}

		public bool AuthenticatePassword(string Password)
		{
			return Sett.AuthenticatePassword(Password);
		}
	}
}
