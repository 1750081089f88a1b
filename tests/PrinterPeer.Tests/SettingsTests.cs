/*
 * Saves one SettingsManager to a temp file, loads it into another, and checks the lookups on the
 * loaded copy. It also checks that loading a missing file throws FileNotFoundException.
 */
using System;
using System.IO;
using PrinterControl;
using Xunit;

namespace PrinterPeer.Tests
{
	public class SettingsTests
	{
		[Fact]
		public void SettingsAreSavedAndLoadedBackWithTheirLookups()
		{
			string file = Path.GetTempFileName();
			SettingsManager sm = new SettingsManager(file);
			sm.Sett.Printers.Add(new _tagPrinterSettings("Laser", true) { CostPerPage = 0.25 });
			_tagUserSettings john = new _tagUserSettings("john", sm.Sett.UserDefaultSettings);
			john.DeniedPrinters.Add("Color");
			sm.Sett.Users.Add(john);
			sm.Sett.PrinterPeerLoginPassword = "secret";
			sm.SaveToFile();

			SettingsManager loaded = new SettingsManager(file);
			loaded.LoadFromFile();
			// An index lookup returns the list position, 0 for the only printer, and -1 for a name
			// not in the list.
			Assert.Equal(0, loaded.GetPrinterIndex("Laser"));
			Assert.Equal(-1, loaded.GetPrinterIndex("Other"));
			Assert.Equal(0.25, loaded.GetPrinterSettings("Laser").CostPerPage);
			Assert.Equal(0, loaded.GetUserIndex("john"));
			Assert.True(loaded.IsKnownUser("john"));
			Assert.False(loaded.IsKnownUser("mary"));
			// An unknown user yields null rather than default settings.
			Assert.Null(loaded.GetUserSettings("mary"));
			// A new user takes the default user's settings.
			Assert.Equal(sm.Sett.UserDefaultSettings.NoCreditText, loaded.GetUserSettings("john").NoCreditText);
			Assert.True(loaded.HasAccess("john", "Laser"));
			// Access is refused only for printers in the user's DeniedPrinters. Laser is not
			// listed, so it is allowed.
			Assert.False(loaded.HasAccess("john", "Color"));
			Assert.True(loaded.AuthenticatePassword("secret"));
			Assert.False(loaded.AuthenticatePassword("wrong"));
		}

		[Fact]
		public void LoadingAMissingFileThrowsFileNotFound()
		{
			SettingsManager sm = new SettingsManager(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config"));
			Assert.Throws<FileNotFoundException>(() => sm.LoadFromFile());
		}
	}
}
