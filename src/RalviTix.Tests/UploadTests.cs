/*
 * Tests the send path end to end against a local Python image host. Each SetUp starts the host on
 * the port taken from postUrl and collects its stdout lines into uploads. It then captures the
 * whole screen so the form has a picture to send. Send clicks the button and pumps until the
 * button is enabled again or shows the copied text, then reads the link. The tests compare the
 * link with the clipboard, the host's logged line and the image downloaded back from it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using NUnit.Framework;

namespace RalviTix.Tests {
	/// <summary>
	/// The upload against stubs/imagehost.py, started on the port of this assembly's postUrl setting.
	/// </summary>
	[TestFixture]
	public class UploadTests : FormTest {
		Process host;
		List<string> uploads;

		[SetUp]
		public void StartHost() {
			var port = new Uri(ConfigurationManager.AppSettings["postUrl"]).Port;
			// The script path is relative to the test output directory. Output can be redirected
			// only with UseShellExecute off.
			this.host = Process.Start(new ProcessStartInfo("python3", Path.Combine(TestContext.CurrentContext.TestDirectory, "../../../../stubs/imagehost.py") + " " + port) {
				UseShellExecute = false,
				RedirectStandardOutput = true
			});
			var uploads = this.uploads = new List<string>();
			// OutputDataReceived fires on another thread, so every read and write of the list
			// takes its lock. The lambda captures the local, which is the same object as the
			// field.
			this.host.OutputDataReceived += (sender, e) => { lock (uploads) { uploads.Add(e.Data); } };
			this.host.BeginOutputReadLine();
			// Runs after the base SetUp, so the form already exists when the screen is captured.
			this.Click("mnuScreen");
		}

		[TearDown]
		public void StopHost() {
			if (!this.host.HasExited) {
				this.host.Kill();
			}
		}

		void Caption(string text) {
			var caption = this.Field<TextBox>("txtCaption");
			// Focus moves into the box before the text is set and out of it afterwards, so any
			// handling on entering or leaving the box runs as it would for a user.
			caption.Focus();
			caption.Text = text;
			this.Field<Button>("btnSend").Focus();
		}

		string Send() {
			var button = this.Field<Button>("btnSend");
			button.PerformClick();
			// Waits for either outcome: the button re-enabled after a failure, or the text shown
			// after a success.
			Pump(() => button.Enabled || button.Text == "Ссылка скопирована в буфер");
			return this.Field<TextBox>("txtLink").Text;
		}

		[Test]
		public void UploadGivesLinkToPictureOnClipboard() {
			this.Caption("Проверка подписи");
			string link = this.Send();
			// The link is expected to be postUrl with "api/v1/image" replaced by "i/".
			StringAssert.StartsWith(ConfigurationManager.AppSettings["postUrl"].Replace("api/v1/image", "i/"), link);
			Assert.AreEqual(link, Clipboard.GetText());
			Assert.AreEqual("Ссылка скопирована в буфер", this.Field<Button>("btnSend").Text);
			Assert.IsTrue(Pump(() => { lock (this.uploads) { return this.uploads.Count > 0; } }));
			// The host's line should begin with the id (the link's last path segment), a tab, the
			// caption and another tab.
			StringAssert.StartsWith(link.Substring(link.LastIndexOf('/') + 1) + "\tПроверка подписи\t", this.uploads[0]);
			using (var image = Image.FromStream(new MemoryStream(new WebClient().DownloadData(link)))) {
				Assert.AreEqual(this.Picture(), image.Size);
			}
		}

		[Test]
		public void BlankCaptionTurnsBackToPlaceholderAndIsSentEmpty() {
			this.Caption("   ");
			Assert.AreEqual("Подпись (необязательно)", this.Field<TextBox>("txtCaption").Text);
			Assert.AreEqual(SystemColors.GrayText, this.Field<TextBox>("txtCaption").ForeColor);
			string link = this.Send();
			Assert.IsTrue(Pump(() => { lock (this.uploads) { return this.uploads.Count > 0; } }));
			// A blank caption reaches the host as empty, so the id is followed directly by two
			// tabs.
			StringAssert.StartsWith(link.Substring(link.LastIndexOf('/') + 1) + "\t\t", this.uploads[0]);
		}

		static Form ErrorBox() {
			// Finds the error dialog by its title among the open forms, or returns null if none is
			// open.
			foreach (Form open in Application.OpenForms) {
				if (open.Text == "Ошибка") {
					return open;
				}
			}
			return null;
		}

		[Test]
		public void FailedUploadShowsErrorAndButtonComesBack() {
			this.host.Kill();
			// Waiting for the exit makes sure the port is closed before the upload is tried, so
			// the upload fails.
			this.host.WaitForExit();
			var button = this.Field<Button>("btnSend");
			button.PerformClick();
			Form box = null;
			Assert.IsTrue(Pump(() => (box = ErrorBox()) != null));
			// Return dismisses the error box so the form can restore the button.
			Xdotool("windowfocus --sync " + box.Handle + " key Return");
			Assert.IsTrue(Pump(() => button.Enabled));
			Assert.AreEqual("Получить и скопировать ссылку", button.Text);
			Assert.AreEqual("", this.Field<TextBox>("txtLink").Text);
		}
	}
}
