/*
 * Runs as a tray utility that captures the screen and uploads it as an image. Three global PrtScrn
 * hotkeys (plain, Alt and Shift), or the matching tray menu items, all lead into
 * keyboard_KeyPressed. It captures the whole screen, the foreground window or a user-drawn region,
 * then shows a preview with a caption box. btnSend_Click encodes the preview as PNG and posts it
 * as multipart form data to the configured URL. The XML reply's url element becomes the link,
 * which is copied to the clipboard. The upload callbacks run off the UI thread, so every UI change
 * they make goes through the Set* methods, which re-invoke themselves on the control's thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Drawing;
using System.Media;
using System.Xml;
using System.Runtime.InteropServices;
using GlobalHotkeys;

namespace RalviTix {
	public partial class MainForm : Form {
		KeyboardHook keyboard;
		/// <summary>
		/// Created once in the constructor and reused for every region capture, so its rectangle
		/// field still holds the last selection.
		/// </summary>
		CustomForm customForm;
		AboutForm aboutForm;

		/// <summary>
		/// Upload target, read from the application settings key "postUrl" when the form is
		/// constructed.
		/// </summary>
		string postUrl = System.Configuration.ConfigurationManager.AppSettings["postUrl"];
		/// <summary>
		/// Default upload name; each capture replaces it with a timestamped name before the image
		/// can be sent.
		/// </summary>
		string fileName = "Снимок экрана.png";

		/// <summary>
		/// Sequential layout of four ints, matching the native RECT that GetWindowRect fills in
		/// screen coordinates.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct Rect {
			public int Left, Top, Right, Bottom;
		}

		[DllImport("user32.dll")]
		private static extern IntPtr GetForegroundWindow();
		[DllImport("user32.dll")]
		private static extern IntPtr GetWindowRect(IntPtr hWnd, ref Rect rect);

		public MainForm() {
			InitializeComponent();
			// The tray icon and the about dialog reuse the form's own icon. The balloon shows the
			// same usage hint as lblHint.
			this.trayIcon.Icon = this.Icon;
			this.customForm = new CustomForm();
			this.aboutForm = new AboutForm();
			this.aboutForm.Icon = this.Icon;
			this.trayIcon.BalloonTipText = this.lblHint.Text;
		}

		private void MainForm_Load(object sender, EventArgs e) {
			// Registers plain, Alt and Shift PrtScrn as global hotkeys. MainForm_FormClosed
			// unregisters the same three combinations.
			this.keyboard = new KeyboardHook();
			this.keyboard.Hook(Keys.Snapshot, GlobalHotkeys.ModifierKeys.Alt);
			this.keyboard.Hook(Keys.Snapshot, GlobalHotkeys.ModifierKeys.Shift);
			this.keyboard.Hook(Keys.Snapshot, GlobalHotkeys.ModifierKeys.None);
			this.keyboard.KeyPressed += keyboard_KeyPressed;
			// Starts in the hint state: the hint label is shown and the preview, caption and link
			// controls are hidden.
			this.SetControlsVisible(false);
			// The caption box uses its Tag as grey placeholder text. The caption handlers and
			// btnSend_Click compare against the Tag to tell the placeholder from real input.
			this.txtCaption.Text = (string)this.txtCaption.Tag;
			this.txtCaption.ForeColor = SystemColors.GrayText;
			// The menu check mirrors whether the Startup shortcut exists. An existing shortcut is
			// rewritten so that it targets the current executable path.
			if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\RalviTix.lnk")) {
				this.mnuAutoLaunch.CheckState = CheckState.Checked;
				CreateShortCut(
					Application.ExecutablePath,
					Application.ExecutablePath.Substring(0, Application.ExecutablePath.LastIndexOf('\\')),
					Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\RalviTix.lnk"
				);
			}
			else {
				this.mnuAutoLaunch.CheckState = CheckState.Unchecked;
			}
		}

		private void MainForm_Shown(object sender, EventArgs e) {
			// Hides the window to the tray as soon as it first appears, then shows the usage
			// balloon.
			this.SetFormVisible(false);
			this.mnuUsage_Click(sender, e);
		}

		private void keyboard_KeyPressed(object sender, KeyPressedEventArgs e) {
			// Preloads the preview from the clipboard. If the capture below is abandoned, this
			// image stays as the preview and the form stays hidden.
			this.picClipboard.Image = Clipboard.GetImage();
			this.SetFormVisible(false);
			// Hides the form and pauses 300 ms before capturing, which keeps the form's own window
			// out of the capture.
			System.Threading.Thread.Sleep(300);
			Rectangle bounds = new Rectangle();
			if (e.Modifiers == GlobalHotkeys.ModifierKeys.Alt) {
				// After the form hides, the foreground window is whichever window is now in front.
				// Its rectangle is turned into a size, e.g. Left 100, Right 740 gives a width of
				// 640.
				IntPtr handle = GetForegroundWindow();
				Rect rect = new Rect();
				GetWindowRect(handle, ref rect);
				bounds = new Rectangle(rect.Left, rect.Top, rect.Right-rect.Left, rect.Bottom-rect.Top);
			}
			else if (e.Modifiers == GlobalHotkeys.ModifierKeys.Shift) {
				Cursor.Current = Cursors.Cross;
				// Region mode opens the selection dialog only if it is not already open. If it is
				// open, bounds stays empty and the capture is skipped below.
				if (!this.customForm.Visible) {
					this.customForm.ShowDialog();
					bounds = this.customForm.rectangle;
				}
			}
			else {
				// Plain mode captures the screen that contains the point 0,0.
				bounds = Screen.GetBounds(Point.Empty);
			}
            // A zero-size area, such as an empty region selection, ends the handler with no
            // capture and no form shown.
            if (bounds.Width < 1 || bounds.Height < 1) {
                return;
            }
			Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height, PixelFormat.Format32bppArgb);
			Graphics.FromImage(bitmap).CopyFromScreen(bounds.X, bounds.Y, 0, 0, bounds.Size, CopyPixelOperation.SourceCopy);
			// The timestamped name is sent as the upload's file name, not written to disk.
			this.fileName = "Снимок экрана " + System.DateTime.Now.ToString("yyyy-MM-dd_hh:mm:ss") + ".png";
            this.SetImage(bitmap);
			this.SetFormVisible(true);
			// Resets the link, re-enables the send button with its Tag text, and swaps the hint
			// for the preview controls.
			this.SetLinkText("");
			this.SetControlsVisible(true);
			this.SetButtonEnabled(true);
		}

		private void MainForm_FormClosed(object sender, FormClosedEventArgs e) {
			this.keyboard.Unhook(Keys.Snapshot, GlobalHotkeys.ModifierKeys.Alt);
			this.keyboard.Unhook(Keys.Snapshot, GlobalHotkeys.ModifierKeys.Shift);
			this.keyboard.Unhook(Keys.Snapshot, GlobalHotkeys.ModifierKeys.None);
			// Disposing the tray icon removes it from the notification area right away.
			this.trayIcon.Dispose();
		}

		private void mnuClose_Click(object sender, EventArgs e) {
			// Cancel is the signal MainForm_FormClosing checks to allow a real exit instead of
			// hiding to the tray.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void mnuScreen_Click(object sender, EventArgs e) {
			// Each capture menu item replays the hotkey handler with the modifier its hotkey would
			// give.
			this.keyboard_KeyPressed(this, new KeyPressedEventArgs(GlobalHotkeys.ModifierKeys.None, Keys.Snapshot));
		}

		private void mnuWindow_Click(object sender, EventArgs e) {
			this.keyboard_KeyPressed(this, new KeyPressedEventArgs(GlobalHotkeys.ModifierKeys.Alt, Keys.Snapshot));
		}

		private void mnuRectangle_Click(object sender, EventArgs e) {
			this.keyboard_KeyPressed(this, new KeyPressedEventArgs(GlobalHotkeys.ModifierKeys.Shift, Keys.Snapshot));
		}

		private void mnuAbout_Click(object sender, EventArgs e) {
			// Skips opening when the dialog is already showing; the F1 shortcut, the help button
			// and KeyUp all route here.
			if (!this.aboutForm.Visible) {
				this.aboutForm.ShowDialog();
			}
		}

		private void MainForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e) {
			this.mnuAbout_Click(sender, new System.EventArgs());
		}

		private void mnuUsage_Click(object sender, EventArgs e) {
			this.trayIcon.ShowBalloonTip(1000);
		}

		private void trayIconMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
			// Updates the label just before the menu opens, so it names the action that mnuShow's
			// click (shared with double-click) will take.
			this.mnuShow.Text = this.Visible ? "Скрыть" : "Показать";
		}

		private void trayIcon_DoubleClick(object sender, EventArgs e) {
			this.SetFormVisible(!this.Visible);
		}

		private void btnSend_Click(object sender, EventArgs e) {
			// Disables the button while the upload runs. It stays disabled until an error or the
			// next capture re-enables it.
			this.SetButtonEnabled(false, "Подождите, пожалуйста…");
			this.txtLink.Text = "";

			var stream = new MemoryStream();
			this.picClipboard.Image.Save(stream, ImageFormat.Png);
			stream.Position = 0;

			// The placeholder counts as no caption. A null value is formatted as an empty string
			// in WriteMultipartForm, so the caption field is still sent, empty.
			var data = new Dictionary<string, string>() { { "caption", this.txtCaption.Text != (string)this.txtCaption.Tag ? this.txtCaption.Text : null } };
			var bytes = new byte[stream.Length];
			stream.Read(bytes, 0, bytes.Length);
			stream.Close();
			UploadFilesToServer(new Uri(postUrl), data,	this.fileName, "image/png", bytes);
		}

		private void lnkOpen_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			// Opens the link in the default handler only if it parses as an absolute http or https
			// URI.
			if (this.txtLink.Text.Length > 5) {
				Uri link;
				if (Uri.TryCreate(this.txtLink.Text, UriKind.Absolute, out link)
					&& (link.Scheme == Uri.UriSchemeHttp || link.Scheme == Uri.UriSchemeHttps)) {
					System.Diagnostics.Process.Start(link.AbsoluteUri);
				}
			}
		}

		/// <summary>
		/// Called from the upload callbacks. It shows the full exception text, then re-enables the
		/// send button through its thread-marshalling setter.
		/// </summary>
		protected void ShowError(Exception exc) {
			MessageBox.Show(exc.ToString(), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			this.SetButtonEnabled(true);
		}

		public delegate void SetImageDelegate(Image image);
		public void SetImage(Image image) {
			/* Это позволит вызывать метод, который трогает графический интерфейс, например, не только из главного потока
             * http://stackoverflow.com/a/519731/643428 */
			if (this.picClipboard.InvokeRequired) {
				this.picClipboard.Invoke(new SetImageDelegate(SetImage), image);
				return;
			}
			this.picClipboard.Image = image;
			// Also puts the capture on the clipboard, so it can be pasted without uploading.
			Clipboard.SetImage(image);
		}

		public delegate void SetFormVisibleDelegate(bool visible);
		public void SetFormVisible(bool visible) {
			if (this.InvokeRequired) {
				this.Invoke(new SetFormVisibleDelegate(SetFormVisible), visible);
				return;
			}
			// Showing restores from minimized and brings the form forward. Hiding minimizes first,
			// then removes the window.
			if (visible) {
				this.Show();
				this.WindowState = FormWindowState.Normal;
				this.Activate();
				this.Focus();
			}
			else {
				this.WindowState = FormWindowState.Minimized;
				this.Hide();
			}
		}

		public delegate void SetLinkTextDelegate(string text);
		public void SetLinkText(string text) {
			if (this.txtLink.InvokeRequired) {
				this.txtLink.Invoke(new SetLinkTextDelegate(SetLinkText), text);
				return;
			}
			this.txtLink.Text = text;
			// Open is enabled only for text longer than 5 characters, the same threshold
			// lnkOpen_LinkClicked uses.
			this.lnkOpen.Enabled = this.txtLink.Text.Length > 5;
		}

		public delegate void SetLinkTextToClipboardDelegate();
		public void SetLinkTextToClipboard() {
			if (this.txtLink.InvokeRequired) {
				this.txtLink.Invoke(new SetLinkTextToClipboardDelegate(SetLinkTextToClipboard));
				return;
			}
			Clipboard.SetText(this.txtLink.Text);
			this.txtLink.Focus();
			this.txtLink.SelectAll();
		}

		public delegate void SetControlsVisibleDelegate(bool visible);
		public void SetControlsVisible(bool visible) {
			if (this.txtLink.InvokeRequired) {
				this.txtLink.Invoke(new SetControlsVisibleDelegate(SetControlsVisible), visible);
				return;
			}
			this.txtLink.Visible = visible;
			this.btnSend.Visible = visible;
			this.lnkOpen.Visible = visible;
			this.txtCaption.Visible = visible;
			this.picClipboard.Visible = visible;
			// The hint label and the preview box share the same bounds, so exactly one of the two
			// groups is visible at a time.
			this.lblHint.Visible = !visible;
		}

		public delegate void SetButtonEnabledDelegate(bool enabled, string text = null);
		public void SetButtonEnabled(bool enabled, string text = null) {
			if (this.btnSend.InvokeRequired) {
				this.btnSend.Invoke(new SetButtonEnabledDelegate(SetButtonEnabled), enabled, text);
				return;
			}
			this.btnSend.Enabled = enabled;
			if (text != null) {
				this.btnSend.Text = text;
			}
			else {
				// With no text given, the button falls back to its default label kept in Tag.
				this.btnSend.Text = (string)this.btnSend.Tag;
			}
		}

		private void txtCaption_Enter(object sender, EventArgs e) {
			// Entering clears the placeholder so the user types into an empty box. Real text keeps
			// the normal colour.
			if (this.txtCaption.Text != (string)this.txtCaption.Tag) {
				this.txtCaption.ForeColor = SystemColors.WindowText;
			}
			else {
				this.txtCaption.Text = "";
			}
		}

		private void txtCaption_Leave(object sender, EventArgs e) {
			// Leaving trims the input. An empty result, or one equal to the placeholder, restores
			// the grey placeholder.
			this.txtCaption.Text = this.txtCaption.Text.Trim();
			if (this.txtCaption.Text == "" || this.txtCaption.Text == (string)this.txtCaption.Tag) {
				this.txtCaption.ForeColor = SystemColors.GrayText;
				this.txtCaption.Text = (string)this.txtCaption.Tag;
			}
			else {
				this.txtCaption.ForeColor = SystemColors.WindowText;
			}
		}

		private void txtCaption_TextChanged(object sender, EventArgs e) {
			if (this.txtCaption.Text != (string)this.txtCaption.Tag) {
				this.txtCaption.ForeColor = SystemColors.WindowText;
			}
			else {
				this.txtCaption.ForeColor = SystemColors.GrayText;
			}
		}

		private void UploadFilesToServer(Uri uri, Dictionary<string, string> data, string fileName, string fileContentType, byte[] fileData) {
			// The boundary comes from the current tick count in hex, so it varies per upload.
			string boundary = "----------" + DateTime.Now.Ticks.ToString("x");
			var httpWebRequest = (HttpWebRequest)WebRequest.Create(uri);
			httpWebRequest.Accept = "application/xml";
			httpWebRequest.ContentType = "multipart/form-data; boundary=" + boundary;
			httpWebRequest.Method = "POST";

			// Both steps are asynchronous. The request object travels in AsyncState, and the body
			// is written before the response is requested. Either failure goes to ShowError.
			httpWebRequest.BeginGetRequestStream((IAsyncResult result) => {
				try {
					var request = (HttpWebRequest)result.AsyncState;
					using (var stream = request.EndGetRequestStream(result)) {
						WriteMultipartForm(stream, boundary, data, fileName, fileContentType, fileData);
					}
					request.BeginGetResponse((IAsyncResult a) => {
						try {
							var response = request.EndGetResponse(a);
							using (var input = new StreamReader(response.GetResponseStream())) {
								using (var rd = XmlReader.Create(input)) {
									rd.Read();
									// Takes the text of the first url element in the reply as the
									// link.
									rd.ReadToFollowing("url");
									this.SetLinkText(rd.ReadString());
									rd.ReadEndElement();
									// A non-trivial link is copied and selected, and the button
									// stays disabled showing that it was copied.
									if (this.txtLink.Text.Length > 1) {
										this.SetLinkTextToClipboard();
										this.SetButtonEnabled(false, "Ссылка скопирована в буфер");
									}
								}
							}
						}
						catch (Exception x) {
							ShowError(x);
						}
					}, null);
				}
				catch (Exception x) {
					ShowError(x);
				}
			}, httpWebRequest);
		}

		private void WriteMultipartForm(Stream s, string boundary, Dictionary<string, string> data, string fileName, string fileContentType, byte[] fileData) {
			byte[] boundaryBytes = System.Text.Encoding.UTF8.GetBytes("--" + boundary + "\r\n");
			byte[] endBoundaryBytes = System.Text.Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");

			string formdataTemplate = "Content-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}";
			string headerTemplate = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\";\r\nContent-Type: {2}\r\n\r\n";

			// Each part after the first is preceded by CRLF. For a caption "x" and boundary B the
			// body is: --B, the caption part, x, CRLF, --B, the file part header, the bytes, then
			// CRLF --B-- CRLF.
			bool needsCLRF = false;
			if (data != null) {
				foreach (string key in data.Keys) {
					if (needsCLRF) {
						WriteToStream(s, "\r\n");
					}

					needsCLRF = true;

					WriteToStream(s, boundaryBytes);
					WriteToStream(s, string.Format(formdataTemplate, key, data[key]));
				}
			}

			// Ends the last text part before the file part's boundary line. With no data entries,
			// the file part starts the body directly.
			if (needsCLRF) {
				WriteToStream(s, "\r\n");
			}

			WriteToStream(s, boundaryBytes);
			WriteToStream(s, string.Format(headerTemplate, "file", fileName, fileContentType));
			WriteToStream(s, fileData);
			WriteToStream(s, endBoundaryBytes);
		}

		private void WriteToStream(Stream s, string txt) {
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(txt);
			s.Write(bytes, 0, bytes.Length);
		}

		private void WriteToStream(Stream s, byte[] bytes) {
			s.Write(bytes, 0, bytes.Length);
		}

		private void MainForm_KeyUp(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.F1) {
				this.mnuAbout_Click(sender, new System.EventArgs());
			}
		}

		private void MainForm_FormClosing(object sender, FormClosingEventArgs e) {
			// The window's close button only hides the form to the tray and cancels the close. A
			// real exit happens only through the Exit item or a Windows shutdown.
			if (this.DialogResult != DialogResult.Cancel && e.CloseReason != CloseReason.WindowsShutDown) {
				if (this.Visible) {
					this.Hide();
				}
				this.DialogResult = DialogResult.Ignore;
				e.Cancel = true;
			}
		}

		private void CreateShortCut(string FilePath, string WorkDir, string SaveTo) {
			// Drives the WScript.Shell COM object through late binding. CreateShortcut returns a
			// shortcut object for the path, the target and working folder are set, and Save writes
			// the .lnk file.
			Type t = Type.GetTypeFromProgID("WScript.Shell");
			object shell = Activator.CreateInstance(t);
			object link = t.InvokeMember("CreateShortcut", System.Reflection.BindingFlags.InvokeMethod, null, shell, new object[] { SaveTo });
			Type tlink = link.GetType();
			tlink.InvokeMember("TargetPath", System.Reflection.BindingFlags.SetProperty, null, link, new object[] { FilePath });
			tlink.InvokeMember("WorkingDirectory", System.Reflection.BindingFlags.SetProperty, null, link, new object[] { WorkDir });
			tlink.InvokeMember("Save", System.Reflection.BindingFlags.InvokeMethod, null, link, null);
		}

		private void DeleteShortCut(String ShortCutLink) {
			if (false == System.IO.File.Exists(ShortCutLink))
				return;
			System.IO.File.Delete(ShortCutLink);
		}

		private void mnuAutoLaunch_Click(object sender, EventArgs e) {
			if (this.mnuAutoLaunch.CheckState == CheckState.Checked) {
				this.mnuAutoLaunch.CheckState = CheckState.Unchecked;
				this.DeleteShortCut(Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\RalviTix.lnk");
			}
			else {
				this.mnuAutoLaunch.CheckState = CheckState.Checked;
				// The working folder is the executable path up to its last backslash, e.g.
				// C:\Apps\RalviTix.exe gives C:\Apps.
				CreateShortCut(
					Application.ExecutablePath,
					Application.ExecutablePath.Substring(0, Application.ExecutablePath.LastIndexOf('\\')),
					Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\RalviTix.lnk"
				);
			}
		}
	}
}
