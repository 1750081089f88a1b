/*
 * Drives the console's forms in-process through their private handlers, which are reached by
 * reflection, and checks what the forms show and what they write to the shared database, the
 * settings file and the witness file. Modal dialogs block the handler that opens them, so a test
 * first arms Answer, whose timer ticks inside the dialog's own message loop and fills in the
 * dialog or sets its DialogResult. Each test uses a fresh temporary config, and Reload reads that
 * file back to prove what was saved. The tests check the witness file's presence to tell whether
 * the service was notified.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using LicenseCare;
using PrinterControl;
using Xunit;
using static PrinterPeer.Tests.Reflect;

namespace PrinterPeer.Tests
{
	/// <summary>
	/// The console's forms as the program joins them, behind the licence check. Modal dialogs and
	/// message boxes are answered by a timer as they open.
	/// </summary>
	public class ConsoleTests
	{
		/// <summary>
		/// Tests delete this file before acting, so if it exists afterwards the form under test
		/// created it.
		/// </summary>
		private static string Witness
		{
			get { return AppDomain.CurrentDomain.BaseDirectory + "$$$witness.____"; }
		}

		public ConsoleTests()
		{
			LogTests.FixBaseDirectory();
		}

		private static void Call(object o, string Method)
		{
			// Runs a private event handler with a null sender and empty EventArgs, as though its
			// control had raised the event.
			Reflect.Call(o, Method, null, EventArgs.Empty);
		}

		// Acts on the next modal dialog (a form's ShowDialog or a MessageBox) once it is open.
		private static void Answer(Action<Form> Act)
		{
			// A Windows Forms timer ticks on the UI thread, so it keeps firing inside the message
			// loop that a modal dialog runs.
			Timer t = new Timer { Interval = 50 };
			t.Tick += (s, e) =>
			{
				// OpenForms is copied because Act may close the form, which would change the
				// collection while it is being enumerated.
				foreach (Form f in new ArrayList(Application.OpenForms))
				{
					if (f.Modal)
					{
						// Disposing first means this timer answers exactly one dialog, and no
						// later tick acts on the same form while it closes.
						t.Dispose();
						Act(f);
						return;
					}
				}
			};
			t.Start();
		}

		private static void Answer(DialogResult Result)
		{
			// Setting DialogResult on a modal form closes it, and its ShowDialog or MessageBox
			// call returns that value.
			Answer(f => f.DialogResult = Result);
		}

		private static SettingsManager NewSettings()
		{
			// Saved at once so that Reload, and a form given this manager, start from a real file.
			SettingsManager sm = new SettingsManager(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config"));
			sm.SaveToFile();
			return sm;
		}

		private static SettingsManager Reload(SettingsManager sm)
		{
			// Loads a new manager from the private SettingsFile path, so assertions see what
			// reached the disk rather than the in-memory object.
			SettingsManager loaded = new SettingsManager(Get<string>(sm, "SettingsFile"));
			loaded.LoadFromFile();
			return loaded;
		}

		[Fact]
		public void WithoutALicenceOnlyTheLicenceWindowOpens()
		{
			File.Delete(AppDomain.CurrentDomain.BaseDirectory + "PrinterPeer.license");
			List<string> seen = new List<string>();
			// Without a licence, Main should show only a message box and the licence window. The
			// timer closes every open form each 100 ms so that Main returns.
			Timer t = new Timer { Interval = 100 };
			t.Tick += (s, e) =>
			{
				foreach (Form f in new ArrayList(Application.OpenForms))
				{
					seen.Add(f.GetType().Name);
					f.Close();
				}
			};
			t.Start();
			typeof(frmMain).Assembly.EntryPoint.Invoke(null, null);
			t.Dispose();
			// Distinct and the ordinal sort make the check independent of how many ticks saw each
			// form and in what order.
			Assert.Equal(new[] { "MessageBoxForm", "frmLicenseTracker" }, seen.Distinct().OrderBy(n => n, StringComparer.Ordinal));
		}

		[Fact]
		public void TheLicenceCheckRefusesAMissingAndATamperedLicence()
		{
			// Takes the program's own verification key from GlobalItems' private DSAParameters
			// field.
			string DSA = (string)typeof(GlobalItems).GetField("DSAParameters", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".license");
			LicenseChecker missing = new LicenseChecker(file, DSA);
			Assert.False(missing.RunAllowed);
			Assert.Equal(LicenseReason.Missing, missing.Reason);

			SoftwareLicense sl = new SoftwareLicense();
			sl.Fields.Add(new LicenseField("RegisteredTo", "Someone"));
			sl.Fields.Add(new LicenseField("UserLimit", "0"));
			// An arbitrary 80-character signature lets the licence deserialize but not verify,
			// which the checker must report as Invalid rather than Missing.
			sl.Signature = new string('A', 80);
			using (StreamWriter sw = new StreamWriter(file))
			{
				new XmlSerializer(typeof(SoftwareLicense)).Serialize(sw, sl);
			}
			LicenseChecker tampered = new LicenseChecker(file, DSA);
			// The file is deleted as soon as the checker is built, so the assertions depend only
			// on what the constructor decided.
			File.Delete(file);
			Assert.False(tampered.RunAllowed);
			Assert.Equal(LicenseReason.Invalid, tampered.Reason);
		}

		[Fact]
		public void MainWindowShowsTheLogOrAChosenArchiveAndClearsTheLog()
		{
			new LogOperations().CleanUpLog();
			LogTests.Record("current.doc", DateTime.UtcNow);
			LogTests.Scalar("DELETE FROM Archives");
			LogTests.Scalar("DROP TABLE IF EXISTS PrintLog_200001");
			// The archive is a copy of the live log with its Document relabelled, so the grid's
			// contents show which table is displayed.
			LogTests.Scalar("CREATE TABLE PrintLog_200001 AS SELECT * FROM PrintLog");
			LogTests.Scalar("UPDATE PrintLog_200001 SET Document = 'archived.doc'");
			// The selection dialog lists Archives after its [Current Log] entry, which is why
			// index 1 below picks PrintLog_200001.
			LogTests.Scalar("INSERT INTO Archives VALUES ('PrintLog_200001')");

			using (frmMain form = new frmMain(NewSettings(), 0, false, null))
			{
				form.Show();
				DataGridView dg = Get<DataGridView>(form, "dgLog");
				// Joins the Document cell of every grid row with commas, so an empty grid gives
				// "".
				Func<string> shown = () => string.Join(",", dg.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Document"].Value));
				Assert.Equal("current.doc", shown());

				// Armed before the call, because the handler's ShowDialog blocks until the timer
				// answers.
				Answer(d => { Get<ListBox>(d, "lbArchives").SelectedIndex = 1; d.DialogResult = DialogResult.OK; });
				Call(form, "miFileSelectArchive_Click");
				Assert.Equal("PrintLog_200001", form.CurrentTable);
				Assert.Equal("archived.doc", shown());

				// Clearing empties the live log only, and shows it.
				Answer(DialogResult.Yes);
				Call(form, "miFileClearLog_Click");
				Assert.Equal("PrintLog", form.CurrentTable);
				Assert.Equal("", shown());
				// The archive keeps its row after the live log is cleared.
				Assert.Equal(1L, LogTests.Scalar("SELECT COUNT(*) FROM PrintLog_200001"));
			}
		}

		[Fact]
		public void SelectArchiveListsTheArchivesAndDeletesOneButNeverTheLiveLog()
		{
			LogTests.Scalar("DELETE FROM Archives");
			// Two archives copied from the live log, each listed in Archives.
			foreach (string Table in new[] { "PrintLog_200001", "PrintLog_200002" })
			{
				LogTests.Scalar("DROP TABLE IF EXISTS " + Table);
				LogTests.Scalar("CREATE TABLE " + Table + " AS SELECT * FROM PrintLog");
				LogTests.Scalar("INSERT INTO Archives VALUES ('" + Table + "')");
			}

			using (frmSelectArchive form = new frmSelectArchive(new LogOperations().ConnectionString))
			{
				form.Show();
				ListBox lb = Get<ListBox>(form, "lbArchives");
				Assert.Equal(new[] { "[Current Log]", "PrintLog_200001", "PrintLog_200002" }, lb.Items.Cast<string>());
				// With nothing picked yet, the form reports the live log's table.
				Assert.Equal("PrintLog", form.CurrentTable);

				// No question is asked for the live log.
				Call(form, "btnDelete_Click");
				Assert.Equal(3, lb.Items.Count);

				lb.SelectedIndex = 1;
				Answer(DialogResult.Yes);
				Call(form, "btnDelete_Click");
				Assert.Equal(new[] { "[Current Log]", "PrintLog_200002" }, lb.Items.Cast<string>());
				Assert.Equal("PrintLog_200002", LogTests.Scalar("SELECT group_concat(TableName) FROM Archives"));
				// The archive's table is dropped from the database, not just its row in Archives.
				Assert.Equal(0L, LogTests.Scalar("SELECT COUNT(*) FROM sqlite_master WHERE name = 'PrintLog_200001'"));
			}
		}

		[Fact]
		public void SettingsAreWrittenBackAndTheWitnessLeftOnlyWhenSomethingChanged()
		{
			SettingsManager sm = NewSettings();
			// Three settings of different control kinds are saved, and the witness is removed, so
			// the first form opens with these values and has nothing new to write.
			sm.Sett.SMTPServer = "mail.example";
			sm.Sett.ArchivingType = _tagArchivingTypes.atWeekly;
			sm.Sett.EnableUnknownUserAccess = true;
			sm.SaveToFile();
			File.Delete(Witness);

			using (frmSettings form = new frmSettings(Reload(sm), 0, true, SettingsTab.tabNone))
			{
				form.Show();
				Assert.Equal("mail.example", Get<TextBox>(form, "tbSMTPServer").Text);
				Assert.True(Get<RadioButton>(form, "rbWeeklyArchiving").Checked);
				Assert.True(Get<CheckBox>(form, "cbEnableUnknownUserAccess").Checked);
				form.Close();
			}
			// Closing without edits writes nothing, so no witness appears.
			Assert.False(File.Exists(Witness));

			using (frmSettings form = new frmSettings(Reload(sm), 0, true, SettingsTab.tabNone))
			{
				form.Show();
				Get<TextBox>(form, "tbSMTPServer").Text = "smtp.example";
				Get<RadioButton>(form, "rbMonthlyArchiving").Checked = true;
				Get<CheckBox>(form, "cbEnableUnknownUserAccess").Checked = false;
				form.Close();
			}
			// Edited values are saved on close and leave the witness.
			Assert.True(File.Exists(Witness));
			SettingsManager loaded = Reload(sm);
			Assert.Equal("smtp.example", loaded.Sett.SMTPServer);
			Assert.Equal(_tagArchivingTypes.atMonthly, loaded.Sett.ArchivingType);
			Assert.False(loaded.Sett.EnableUnknownUserAccess);
			File.Delete(Witness);
		}

		[Fact]
		public void AddingUsersStopsAtTheUserLimitAndAListAboveItIsEmptied()
		{
			SettingsManager sm = NewSettings();
			// With john already saved, the 2 passed to frmSettings works as the user limit: mary
			// fills it and bob is refused.
			sm.Sett.Users.Add(new _tagUserSettings("john", sm.Sett.UserDefaultSettings));
			sm.SaveToFile();
			File.Delete(Witness);
			Action<frmSettings, string> add = (form, Name) =>
			{
				// tbUserName is public on frmAddUser, so the name is set directly before OK lets
				// the handler add it.
				Answer(d => { ((frmAddUser)d).tbUserName.Text = Name; d.DialogResult = DialogResult.OK; });
				Call(form, "miUsersAddSingleUser_Click");
			};

			using (frmSettings form = new frmSettings(sm, 2, true, SettingsTab.tabUsers))
			{
				form.Show();
				// Nothing is selected, so a double-click edits no one.
				Call(form, "lvUsers_DoubleClick");
				add(form, "mary");
				// Saved at once.
				Assert.True(Reload(sm).IsKnownUser("mary"));
				add(form, "bob");
				Assert.Equal(new[] { "john", "mary" }, Get<ListView>(form, "lvUsers").Items.Cast<ListViewItem>().Select(i => i.Text));
				form.Close();
			}
			Assert.False(Reload(sm).IsKnownUser("bob"));
			// The service is told of the added user.
			Assert.True(File.Exists(Witness));
			File.Delete(Witness);

			// The form is reopened with a limit of 1 while two users are saved. It clears the
			// whole list and saves the empty list.
			using (frmSettings form = new frmSettings(Reload(sm), 1, true, SettingsTab.tabUsers))
			{
				form.Show();
				Assert.Empty(Get<ListView>(form, "lvUsers").Items);
				form.Close();
			}
			Assert.Empty(Reload(sm).Sett.Users);
		}

		[Fact]
		public void AddingMultipleUsersKeepsThemAndTellsTheServiceOnClose()
		{
			SettingsManager sm = NewSettings();
			File.Delete(Witness);
			string name = null;

			using (frmSettings form = new frmSettings(sm, 0, true, SettingsTab.tabUsers))
			{
				form.Show();
				Action<Form> pick = d =>
				{
					// The chosen name is kept for the IsKnownUser check after the form closes.
					ListBox users = ((frmSelectMultipleUsers)d).lboxUsers;
					users.SetSelected(0, true);
					name = (string)users.SelectedItem;
					d.DialogResult = DialogResult.OK;
				};
				// The dialog's Load lets events run while it lists the groups; the pick waits for it.
				Answer(d =>
				{
					// A first item starting with "<<" is a placeholder shown while the groups
					// load; otherwise the real list is already there.
					if (((frmSelectMultipleUsers)d).lboxUsers.Items[0].ToString().StartsWith("<<"))
						d.Shown += (s, e) => pick(d);
					else
						pick(d);
				});
				Call(form, "miUsersAddMultipleUsers_Click");
				form.Close();
			}
			Assert.True(Reload(sm).IsKnownUser(name));
			Assert.True(File.Exists(Witness));
			File.Delete(Witness);
		}

		[Fact]
		public void UserSettingsWriteTheirFourTabsBackOnClose()
		{
			// The user is denied Color and has a fixed next credit date, so the access list starts
			// with Laser checked and Color unchecked.
			_tagUserSettings user = new _tagUserSettings("john", new PrinterPeerSettings().UserDefaultSettings);
			user.DeniedPrinters.Add("Color");
			DateTime next = new DateTime(2026, 1, 1);
			user.NextAdjustDate = next;
			List<_tagPrinterSettings> printers = new List<_tagPrinterSettings> { new _tagPrinterSettings("Laser", true), new _tagPrinterSettings("Color", true) };

			using (frmUserSettings form = new frmUserSettings(user, "EUR", printers))
			{
				form.Show();
				CheckedListBox access = Get<CheckedListBox>(form, "clbPrinterAccess");
				Assert.Equal(new[] { true, false }, new[] { access.GetItemChecked(0), access.GetItemChecked(1) });

				Get<CheckBox>(form, "cbEnableCreditControl").Checked = true;
				// Credit 12 plus the add-five button gives the 17 checked after closing.
				form.nudCurrentCredit.Value = 12;
				Call(form, "btnAddFiveDollars_Click");
				Get<CheckBox>(form, "cbEnableFilenameControl").Checked = true;
				Answer(d => { ((frmAddFilename)d).tbFileName.Text = "salary"; d.DialogResult = DialogResult.OK; });
				Call(form, "btnAddFilename_Click");
				Get<CheckBox>(form, "cbEnablePageCountControl").Checked = true;
				form.nudPageCountThreshold.Value = 50;
				// Swapping the checks leaves Laser as the only denied printer.
				access.SetItemChecked(0, false);
				access.SetItemChecked(1, true);
				form.Close();
			}
			Assert.True(user.EnableCreditControl);
			Assert.Equal(17, user.Credit);
			Assert.True(user.EnableFilenameControl);
			Assert.Equal(new[] { "salary" }, user.Filenames);
			Assert.True(user.EnablePageCountControl);
			Assert.Equal(50, user.PageCountThreshold);
			Assert.Equal(new[] { "Laser" }, user.DeniedPrinters);
			// Automatic credit was left alone, so its next update keeps its date.
			Assert.Equal(next, user.NextAdjustDate);

			using (frmUserSettings form = new frmUserSettings(user, "EUR", printers))
			{
				form.Show();
				// Turning on automatic credit makes closing reset the next date to today plus
				// AutoAdjustDays.
				Get<CheckBox>(form, "cbAutoUpdateCredit").Checked = true;
				form.Close();
			}
			Assert.Equal(DateTime.Now.AddDays(user.AutoAdjustDays).Date, user.NextAdjustDate.Date);
		}

		[Fact]
		public void PrintersTabAddsOneSpooledPrinterSetsItsCostAndMarksLocalNetworkAndMissingOnes()
		{
			// A temporary spool folder with one subfolder per printer. PRINTERPEER_SPOOL points
			// the program at it, so the add dialog can offer Laser and \\server\Color.
			string Spool = Path.Combine(Path.GetTempPath(), "pp-spool-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(Spool, "Laser"));
			Directory.CreateDirectory(Path.Combine(Spool, @"\\server\Color"));
			Environment.SetEnvironmentVariable("PRINTERPEER_SPOOL", Spool);
			SettingsManager sm = NewSettings();

			using (frmSettings form = new frmSettings(sm, 0, true, SettingsTab.tabPrinters))
			{
				form.Show();
				Answer(d => { ListBox lb = Get<ListBox>(d, "lboxPrinters"); lb.SelectedItem = "Laser"; d.DialogResult = DialogResult.OK; });
				Call(form, "miPrintersAdd_Click");
				// The added printer is saved at once, and Reload finds Laser at index 0.
				Assert.Equal(0, Reload(sm).GetPrinterIndex("Laser"));

				// The Demo monitors one printer: the second add only tells so.
				Answer(DialogResult.OK);
				Call(form, "miPrintersAdd_Click");
				Assert.Single(sm.Sett.Printers);

				ListView lv = Get<ListView>(form, "lvPrinters");
				lv.Items[0].Selected = true;
				// nudCostPerPage is public on frmPrinterCost. The decimal 0.15 is read back as the
				// double 0.15 after reloading.
				Answer(d => { ((frmPrinterCost)d).nudCostPerPage.Value = 0.15m; d.DialogResult = DialogResult.OK; });
				Call(form, "miPrintersCostPerPage_Click");
				form.Close();
			}
			Assert.Equal(0.15, Reload(sm).GetPrinterSettings("Laser").CostPerPage);

			// Added straight to the settings: a network printer and a printer that has no spool
			// folder.
			sm.Sett.Printers.Add(new _tagPrinterSettings(@"\\server\Color", false));
			sm.Sett.Printers.Add(new _tagPrinterSettings("Gone", true));
			sm.SaveToFile();
			using (frmSettings form = new frmSettings(sm, 0, true, SettingsTab.tabPrinters))
			{
				form.Show();
				// Items come as \\server\Color, Gone, Laser, with icon indexes 2, 1 and 0 marking
				// the network, missing and local spooled printer.
				Assert.Equal(new[] { @"\\server\Color:2", "Gone:1", "Laser:0" }, Get<ListView>(form, "lvPrinters").Items.Cast<ListViewItem>().Select(i => i.Text + ":" + i.ImageIndex));
				form.Close();
			}
			// Clears the spool override so later tests see the default location.
			Environment.SetEnvironmentVariable("PRINTERPEER_SPOOL", null);
			Directory.Delete(Spool, true);
		}
	}
}
