/*
 * Tests MainForm from outside, as a user would use it. Before each test, SetUp moves focus to the
 * root window, creates and shows a new form, and waits until the form has hidden itself. Tests
 * then click tray menu items, which they reach through reflection on private fields, or send real
 * keys and mouse moves with xdotool. While they wait for results they pump the message loop.
 * TearDown closes the form through its own Close item unless a test has already disposed it.
 * Subclasses inherit this fixture and run their own SetUp on top of the form it creates.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GlobalHotkeys;
using NUnit.Framework;

namespace RalviTix.Tests {
	/// <summary>
	/// MainForm as Program.Main starts it, driven through its tray menu and through keys pressed with xdotool.
	/// </summary>
	public class FormTest {
		/// <summary>
		/// The form under test, created again for each test and shared by all the helpers below.
		/// </summary>
		protected MainForm form;

		[SetUp]
		public void Start() {
			// Without a window manager the focus is lost when the focused window goes, and then no key reaches anyone.
			Xdotool("search --maxdepth 0 --name \"\" windowfocus --sync");
			this.form = new MainForm();
			this.form.Show();
			// Pump's result is ignored here, so a form that never hides only costs the full 10 s
			// wait; the assertion at 72 is what checks the hiding.
			Pump(() => !this.form.Visible);
		}

		[TearDown]
		public void Exit() {
			// ClosingHidesButShutdownAndExitEndAndUnhook has already disposed the form by this
			// point, so clicking Close a second time is skipped.
			if (!this.form.IsDisposed) {
				this.Field<ToolStripMenuItem>("mnuClose").PerformClick();
			}
		}

		protected T Field<T>(string name) {
			// Only fields declared on MainForm are found. A wrong name makes GetField return null,
			// so GetValue throws a NullReferenceException, and a wrong T throws
			// InvalidCastException.
			return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form);
		}

		protected void Click(string item) {
			this.Field<ToolStripMenuItem>(item).PerformClick();
			// The condition is never true, so the loop runs for the whole 300 ms and gives the
			// click's effects time to finish.
			Pump(() => false, 300);
		}

		protected Size Picture() {
			// Size of the picture the form currently shows; it throws if no picture has been
			// captured yet.
			return this.Field<PictureBox>("picClipboard").Image.Size;
		}

		/// <summary>Runs the message loop until the condition holds or the time is out.</summary>
		protected static bool Pump(Func<bool> done, int milliseconds = 10000) {
			var end = DateTime.Now.AddMilliseconds(milliseconds);
			while (!done() && DateTime.Now < end) {
				Application.DoEvents();
				Thread.Sleep(20);
			}
			// The condition is checked again after the loop, so a condition that turns true during
			// the last sleep still counts as a success.
			return done();
		}

		protected static void Xdotool(string arguments) {
			// Waiting for exit makes a --sync focus finish before the next step starts.
			Process.Start("xdotool", arguments).WaitForExit();
		}

		/// <summary>Once the form shows, focuses it and runs the xdotool commands without waiting for them.</summary>
		protected static void WhenShown(Form form, string commands) {
			// The handler does not wait for xdotool, because the test thread must keep pumping
			// messages for the form to receive the input. It is never removed, so it also fires on
			// any later Shown of the same form.
			form.Shown += (sender, e) => Process.Start("xdotool", "windowfocus --sync " + form.Handle + " " + commands);
		}
	}

	[TestFixture]
	public class MainFormTests : FormTest {
		[Test]
		public void StartHidesToTrayWithHintAndPlaceholder() {
			Assert.IsFalse(this.form.Visible);
			Assert.AreEqual(this.Field<Label>("lblHint").Text, this.Field<NotifyIcon>("trayIcon").BalloonTipText);
			Assert.AreEqual("Подпись (необязательно)", this.Field<TextBox>("txtCaption").Text);
			Assert.AreEqual(SystemColors.GrayText, this.Field<TextBox>("txtCaption").ForeColor);
		}

		[Test]
		public void WholeScreenFromMenuShowsPictureAndControls() {
			this.Click("mnuScreen");
			Assert.IsTrue(this.form.Visible);
			// A whole-screen capture should match the primary screen's bounds.
			Assert.AreEqual(Screen.PrimaryScreen.Bounds.Size, this.Picture());
			Assert.IsTrue(Clipboard.ContainsImage());
			Assert.IsTrue(this.Field<TextBox>("txtCaption").Visible);
			Assert.IsTrue(this.Field<Button>("btnSend").Visible);
			Assert.IsTrue(this.Field<TextBox>("txtLink").Visible);
			Assert.IsFalse(this.Field<Label>("lblHint").Visible);
		}

		[Test]
		public void PrintScreenKeyCapturesWholeScreen() {
			Xdotool("key Print");
			Assert.IsTrue(Pump(() => this.form.Visible));
			Assert.AreEqual(Screen.PrimaryScreen.Bounds.Size, this.Picture());
		}

		[Test]
		public void AltPrintScreenCapturesFocusedWindow() {
			// The window's 300x150 geometry is the size the focused-window capture is expected to
			// have.
			var window = Process.Start("xmessage", "-geometry 300x150+50+60 RalviTix");
			try {
				Xdotool("search --sync --onlyvisible --name xmessage windowfocus --sync");
				Xdotool("key alt+Print");
				Assert.IsTrue(Pump(() => this.form.Visible));
				Assert.AreEqual(new Size(300, 150), this.Picture());
			}
			finally {
				// The window is killed even if an assertion fails, so no test leaves it open.
				window.Kill();
			}
		}

		[Test]
		public void ShiftPrintScreenCapturesDraggedRegionWhicheverWay() {
			// The drag goes up and to the left, from (300,250) to (100,150). Normalising it gives
			// x 100, y 150, width 200, height 100, which is the 200x100 size asserted below.
			WhenShown(this.Field<CustomForm>("customForm"), "mousemove 300 250 mousedown 1 mousemove 200 200 mousemove 100 150 mouseup 1");
			Xdotool("key shift+Print");
			Assert.IsTrue(Pump(() => this.form.Visible));
			Assert.AreEqual(new Size(200, 100), this.Picture());
		}

		[Test]
		public void EscapeOnRegionGivesNoPicture() {
			WhenShown(this.Field<CustomForm>("customForm"), "key Escape");
			this.Click("mnuRectangle");
			Assert.AreEqual(Rectangle.Empty, this.Field<CustomForm>("customForm").rectangle);
			Assert.IsFalse(this.form.Visible);
			Assert.IsFalse(this.Field<TextBox>("txtLink").Visible);
		}

		[Test]
		public void F1OpensAbout() {
			this.Click("mnuShow");
			var about = this.Field<AboutForm>("aboutForm");
			bool shown = false;
			about.Shown += (sender, e) => shown = true;
			WhenShown(about, "key Escape");
			Xdotool("windowfocus --sync " + this.form.Handle + " key F1");
			// Both conditions must hold, so the test cannot pass before the about form has
			// actually opened and then been closed by the Escape.
			Assert.IsTrue(Pump(() => shown && !about.Visible));
		}

		[Test]
		public void ShowItemTogglesWindowAndItsTextFollows() {
			var menu = this.Field<ContextMenuStrip>("trayIconMenu");
			var item = this.Field<ToolStripMenuItem>("mnuShow");
			this.Click("mnuShow");
			Assert.IsTrue(this.form.Visible);
			// The item's text is read only while the menu is open.
			menu.Show(0, 0);
			Assert.AreEqual("Скрыть", item.Text);
			menu.Close();
			this.Click("mnuShow");
			Assert.IsFalse(this.form.Visible);
			menu.Show(0, 0);
			Assert.AreEqual("Показать", item.Text);
			menu.Close();
		}

		[Test]
		public void AutoLaunchTickedDeletesShortcut() {
			string shortcut = Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\RalviTix.lnk";
			// An empty file is enough for the test to see whether it gets deleted.
			File.WriteAllText(shortcut, "");
			// Starting from Checked makes the click go down the unticking path.
			this.Field<ToolStripMenuItem>("mnuAutoLaunch").CheckState = CheckState.Checked;
			this.Click("mnuAutoLaunch");
			Assert.IsFalse(File.Exists(shortcut));
			Assert.AreEqual(CheckState.Unchecked, this.Field<ToolStripMenuItem>("mnuAutoLaunch").CheckState);
		}

		[Test]
		public void ClosingHidesButShutdownAndExitEndAndUnhook() {
			this.Click("mnuShow");
			this.form.Close();
			Assert.IsFalse(this.form.Visible);
			Assert.IsFalse(this.form.IsDisposed);
			var shutdown = new FormClosingEventArgs(CloseReason.WindowsShutDown, false);
			// OnFormClosing is protected, so it is invoked through reflection with a shutdown
			// reason. A Cancel that stays false means the form lets a shutdown end it, unlike the
			// ordinary Close above.
			typeof(Form).GetMethod("OnFormClosing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this.form, new object[] { shutdown });
			Assert.IsFalse(shutdown.Cancel);
			var keyboard = this.Field<KeyboardHook>("keyboard");
			this.Click("mnuClose");
			Assert.IsTrue(this.form.IsDisposed);
			int presses = 0;
			// The handler is added after the form is closed, so a press it counts could only come
			// from a hot key that is still registered.
			keyboard.KeyPressed += (sender, e) => presses++;
			Xdotool("key Print");
			// This wait is expected to run out after 1 s with no presses counted.
			Pump(() => presses > 0, 1000);
			Assert.AreEqual(0, presses);
		}
	}
}
