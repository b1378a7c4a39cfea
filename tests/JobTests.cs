/*
 * Drives the diary's forms through their private handlers by reflection, each test on the new
 * database that the Ui base constructor opens, and then checks what the dialogs, grid, tables and
 * registry hold. Start shows frmMain inside Answering, so every modal dialog opened while it loads
 * is named in order and closed, except frmLogin, which is answered with the EldaTor login.
 * SaveEntry and Table write and read rows directly. FailInsertsInto adds a trigger that aborts
 * later inserts, so the tests can check that a failed save keeps the earlier row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelvoNia;
using Xunit;

namespace BelvoNia.Tests
{
	public class JobTests : Ui
	{
		/// <summary>
		/// Calls the button handler directly, so a message box that the handler shows blocks unless
		/// the caller wraps this in Answering.
		/// </summary>
		static void LogIn(Form login, string name, string password)
		{
			Type(login, "txtLoginName", name);
			Type(login, "txtPassword", password);
			Call(login, "btnLogin_Click");
		}

		static frmMain Start(out List<string> seen)
		{
			frmMain main = new frmMain();
			// frmLogin gets EldaTor with an empty password, which is let in while Users is empty
			// (see WithoutAUserOnlyEldaTorGetsIn). Every other dialog is just closed, so seen
			// records the start-up order.
			seen = Answering(main.Show, delegate(Form form)
			{
				if(form is frmLogin)
					LogIn(form, "EldaTor", "");
				else
					form.Close();
			});
			return main;
		}

		static void SaveEntry(int recordId, string title, DateTime date, string text)
		{
			// A record id of -1 makes the form save a new entry, and a positive id names an
			// existing RecordId, as the edit and delete tests use.
			frmDiaryEntry entry = new frmDiaryEntry(recordId);
			Type(entry, "txtTitle", title);
			Type(entry, "txtEntry", text);
			Get<DateTimePicker>(entry, "dteDate").Value = date;
			// Wrapped in Answering because saving can open a message box, which is then closed
			// with OK.
			Answering(() => Call(entry, "btnSave_Click"));
		}

		static string[] GridTitles(frmMain main)
		{
			DataGrid grid = Get<DataGrid>(main, "grdDiaryEntries");
			// The row count is read from the currency manager that the grid binds to, and column 0
			// holds the title.
			int count = main.BindingContext[grid.DataSource, grid.DataMember].Count;
			return Enumerable.Range(0, count).Select(row => (string)grid[row, 0]).ToArray();
		}

		// Taps the row header of the grid's row, as the Edit and Delete menu needs; the menu
		// that opens is closed again (Mono's menu tracker), for the test to pick an item.
		static void TapRowHeader(frmMain main, int row)
		{
			DataGrid grid = Get<DataGrid>(main, "grdDiaryEntries");
			ContextMenu menu = Get<ContextMenu>(main, "mnuGrid");
			// shown proves that the tap opened the menu. The handler removes itself, and the
			// tracker is deactivated later through BeginInvoke, once the popup is under way.
			bool shown = false;
			EventHandler close = null;
			close = delegate
			{
				shown = true;
				menu.Popup -= close;
				main.BeginInvoke(new MethodInvoker(delegate
				{
					object tracker = typeof(Menu).GetField("tracker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu);
					tracker.GetType().GetMethod("Deactivate", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tracker, null);
				}));
			};
			menu.Popup += close;
			Rectangle cell = grid.GetCellBounds(row, 0);
			// X = 5 falls in the row header at the left edge, and Y is the middle of the row's
			// first cell, so the handler picks that row.
			Call(main, "grdDiaryEntries_MouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, cell.Y + cell.Height / 2, 0));
			Assert.True(shown);
		}

		[Fact]
		public void StartOfAnUnregisteredCopyShowsWelcomeStartupTwiceThenLogin()
		{
			List<string> seen;
			frmMain main = Start(out seen);
			// An unregistered copy shows frmWelcome, then frmStartup twice, then the login.
			Assert.Equal(new[] { "frmWelcome", "frmStartup", "frmStartup", "frmLogin" }, seen);
			Assert.Equal("Register", Get<MenuItem>(main, "mniAbout").MenuItems[0].Text);
			main.Close();
		}

		[Fact]
		public void WithoutAUserOnlyEldaTorGetsIn()
		{
			frmLogin login = new frmLogin();
			// Any other name, with no user saved, gets the Login message box and leaves
			// DialogResult at None, so the form stays open.
			Assert.Equal(new[] { "MessageBox:Login" }, Answering(() => LogIn(login, "Someone", "")));
			Assert.Equal(DialogResult.None, login.DialogResult);

			LogIn(login, "EldaTor", "any password");
			Assert.Equal(DialogResult.OK, login.DialogResult);
		}

		[Fact]
		public void SetUserReplacesTheUserThatLoginNeeds()
		{
			// Saving twice checks that the second user replaces the first rather than adding a
			// row.
			foreach(string name in new[] { "bob", "alice" })
			{
				frmSetUser setUser = new frmSetUser();
				Type(setUser, "txtUserName", name);
				Type(setUser, "txtPassword", "it's secret");
				Answering(() => Call(setUser, "btnSave_Click"));
			}
			// With the trigger, the delete runs but the insert aborts, so the handler rolls back
			// and rethrows, and the earlier user must remain as the only row.
			FailInsertsInto("Users");
			frmSetUser failing = new frmSetUser();
			Type(failing, "txtUserName", "mallory");
			Assert.ThrowsAny<Exception>(() => Call(failing, "btnSave_Click"));
			DataTable users = Table("Select * from Users");
			Assert.Equal(1, users.Rows.Count);
			Assert.Equal("alice", users.Rows[0]["UserName"]);
			// The stored password is XTea ciphertext, not the typed text.
			Assert.NotEqual("it's secret", users.Rows[0]["Password"]);

			frmLogin login = new frmLogin();
			// Both a wrong password for the saved user and EldaTor, once a user exists, get the
			// Login message box.
			foreach(string[] wrong in new[] { new[] { "alice", "secret" }, new[] { "EldaTor", "it's secret" } })
			{
				Assert.Equal(new[] { "MessageBox:Login" }, Answering(() => LogIn(login, wrong[0], wrong[1])));
			}
			LogIn(login, "alice", "it's secret");
			Assert.Equal(DialogResult.OK, login.DialogResult);

			frmLogin next = new frmLogin();
			// Load of a new login form fills in the name of the last successful login.
			Call(next, "frmLogin_Load");
			Assert.Equal("alice", Get<TextBox>(next, "txtLoginName").Text);
		}

		[Fact]
		public void NewEntriesTakeTheNextRecordIdAndEncryptTheirText()
		{
			SaveEntry(-1, "Tom's day", new DateTime(2026, 1, 10), "It's ünïcode");
			SaveEntry(-1, "Second", new DateTime(2026, 1, 20), "Rain");

			DataTable diary = Table("Select * from Diary Order By RecordId");
			// The ids are 1 for the empty table and then Max + 1 = 2. They come back as long
			// through SQLite.
			Assert.Equal(new long[] { 1, 2 }, diary.Rows.Cast<DataRow>().Select(r => (long)r["RecordId"]));
			Assert.Equal("Tom's day", diary.Rows[0]["Title"]);
			Assert.Equal(new DateTime(2026, 1, 10), diary.Rows[0]["DateOfEntry"]);
			Assert.NotEqual("It's ünïcode", diary.Rows[0]["TextOfEntry"]);
			// Decrypting gives back the non-ASCII text, which checks the UTF-8 round trip through
			// padding and Base64.
			Assert.Equal("It's ünïcode", new TeaCrypto.XTea().Decrypt((string)diary.Rows[0]["TextOfEntry"]));
		}

		[Fact]
		public void TheListShowsEntriesOnOrAfterTheDateWhenActivatedAndOnFind()
		{
			SaveEntry(-1, "Before", new DateTime(2026, 1, 9), "a");
			SaveEntry(-1, "On", new DateTime(2026, 1, 10), "b");
			SaveEntry(-1, "After", new DateTime(2026, 1, 11), "c");
			frmMain main = new frmMain();
			// Invoked directly because the form is never shown. Activation fills the grid, and
			// with dteSince at its first value all three entries are listed.
			typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { EventArgs.Empty });
			Assert.Equal(new[] { "Before", "On", "After" }, GridTitles(main));

			// 18:00 on the 10th still keeps the entry dated the 10th, so the filter compares by
			// day: Before drops out, while On and After remain.
			Get<DateTimePicker>(main, "dteSince").Value = new DateTime(2026, 1, 10, 18, 0, 0);
			Call(main, "btnFind_Click");
			Assert.Equal(new[] { "On", "After" }, GridTitles(main));
		}

		[Fact]
		public void EditingAnEntryFromTheGridLoadsItAndKeepsItsRecordId()
		{
			SaveEntry(-1, "First", DateTime.Today, "one");
			SaveEntry(-1, "Second", DateTime.Today.AddDays(-1), "two's text");
			List<string> started;
			frmMain main = Start(out started);
			Call(main, "btnFind_Click");
			// Row 1 is Second, since the grid lists First, dated today, before it.
			TapRowHeader(main, 1);
			var seen = Answering(() => Call(main, "mniEditEntry_Click"), delegate(Form form)
			{
				Call(form, "frmDiaryEntry_Load");
				Assert.Equal("Second", Get<TextBox>(form, "txtTitle").Text);
				Assert.Equal("two's text", Get<TextBox>(form, "txtEntry").Text);
				Assert.Equal(DateTime.Today.AddDays(-1), Get<DateTimePicker>(form, "dteDate").Value.Date);
				Type(form, "txtTitle", "Second, edited");
				Call(form, "btnSave_Click");
			});
			// Saving an existing entry shows an Updated message box inside the dialog.
			Assert.Equal(new[] { "frmDiaryEntry", "MessageBox:Updated" }, seen);
			DataTable diary = Table("Select * from Diary Where RecordId = 2");
			Assert.Equal("Second, edited", diary.Rows.Cast<DataRow>().Single()["Title"]);
			Assert.Equal(new[] { "First", "Second, edited" }, GridTitles(main));
			main.Close();

			// However the save of an existing id writes, a failing insert must not lose the stored
			// title.
			FailInsertsInto("Diary");
			SaveEntry(2, "Lost?", DateTime.Today, "gone");
			Assert.Equal("Second, edited", Table("Select Title from Diary Where RecordId = 2").Rows[0][0]);
		}

		[Fact]
		public void DeletingRemovesTheTappedOrEditedEntryAndANewOneJustCloses()
		{
			SaveEntry(-1, "First", DateTime.Today, "one");
			SaveEntry(-1, "Second", DateTime.Today, "two");
			List<string> started;
			frmMain main = Start(out started);
			Call(main, "btnFind_Click");
			TapRowHeader(main, 0);
			// Answering answers the Delete? question with Yes, which removes First and refreshes
			// the grid.
			Assert.Equal(new[] { "MessageBox:Delete?" }, Answering(() => Call(main, "mniDeleteEntry_Click")));
			Assert.Equal(new[] { "Second" }, GridTitles(main));
			main.Close();

			frmDiaryEntry edited = new frmDiaryEntry(2);
			Answering(() => Call(edited, "btnDelete_Click"));
			// Delete on a form for a new entry closes it with no dialog, and the Third entry saved
			// meanwhile must survive.
			frmDiaryEntry fresh = new frmDiaryEntry(-1);
			SaveEntry(-1, "Third", DateTime.Today, "three");
			Assert.Empty(Answering(() => Call(fresh, "btnDelete_Click")));
			Assert.Equal(new[] { "Third" }, Table("Select Title from Diary").Rows.Cast<DataRow>().Select(r => r[0]));
		}

		[Fact]
		public void PersonalInformationIsKeptInOneRowAndLoadsAgain()
		{
			foreach(string name in new[] { "Pat", "Pat O'Brien" })
			{
				frmPersonal personal = new frmPersonal();
				Type(personal, "txtName", name);
				Type(personal, "txtEmail", "pat@example.org");
				Answering(() => Call(personal, "btnSave_Click"));
			}
			Assert.Equal(1, Table("Select * from PersonalInformation").Rows.Count);
			FailInsertsInto("PersonalInformation");
			frmPersonal failing = new frmPersonal();
			Type(failing, "txtName", "Lost");
			Assert.ThrowsAny<Exception>(() => Call(failing, "btnSave_Click"));

			frmPersonal again = new frmPersonal();
			// Load must give back the last values that were saved, since the failed save kept
			// them.
			Call(again, "frmPersonal_Load");
			Assert.Equal("Pat O'Brien", Get<TextBox>(again, "txtName").Text);
			Assert.Equal("pat@example.org", Get<TextBox>(again, "txtEmail").Text);
		}

		[Fact]
		public void AboutShowsItsPictureAndText()
		{
			frmAbout about = new frmAbout();
			Call(about, "frmAbout_Load");
			Image picture = Get<PictureBox>(about, "pictureBox1").Image;
			Assert.True(picture.Width <= 152 && picture.Height <= 144);
			Assert.Contains("technology company", Get<Control>(about, "txtHtml").Text);
		}

		[Fact]
		public void RegisterStoresTheCodeWhereTheStartReadsIt()
		{
			frmRegister register = new frmRegister();
			Type(register, "txtCode", "12345");
			Answering(() => Call(register, "btnRegister_Click"));
			// The key is opened without the leading backslash that the program's key name carries,
			// and the value must be the code as typed.
			Assert.Equal("12345", Microsoft.Win32.Registry.CurrentUser.OpenSubKey("software\\neoteksystems").GetValue("RegistrationCodeDiary"));
		}
	}
}
