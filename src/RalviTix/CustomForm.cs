/*
 * Lets the user drag out a region of the screen. Each time the form becomes visible it covers the
 * whole virtual screen and clears the rectangle. Left-button moves keep a normalised rectangle in
 * client coordinates and repaint its outline. Release converts it to screen coordinates and closes
 * the form, and Escape closes it with Rectangle.Empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalviTix {
	/// <summary>
	/// Выбор произвольной области: полупрозрачное окно на весь экран, область выделяется мышью.
	/// </summary>
	public partial class CustomForm : Form {
		/// <summary>
		/// Read after the form closes; it is Empty after Escape or when no drag happened.
		/// </summary>
		public Rectangle rectangle;
		Point start;

		public CustomForm() {
			InitializeComponent();
		}

		private void CustomForm_VisibleChanged(object sender, EventArgs e) {
			if (this.Visible) {
				this.Bounds = SystemInformation.VirtualScreen;
				this.rectangle = Rectangle.Empty;
			}
		}

		private void CustomForm_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Escape) {
				this.rectangle = Rectangle.Empty;
				this.Close();
			}
		}

		private void CustomForm_MouseDown(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				this.start = e.Location;
			}
		}

		private void CustomForm_MouseMove(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				// Min and Abs give a positive size for any drag direction, e.g. a drag from
				// (300,250) to (100,150) gives (100,150) with size 200x100.
				this.rectangle = new Rectangle(Math.Min(this.start.X, e.X), Math.Min(this.start.Y, e.Y), Math.Abs(e.X - this.start.X), Math.Abs(e.Y - this.start.Y));
				this.Invalidate();
			}
		}

		private void CustomForm_MouseUp(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				// The release point is included before the conversion, so the final mouse position
				// counts even without a last move event.
				this.CustomForm_MouseMove(sender, e);
				this.rectangle = this.RectangleToScreen(this.rectangle);
				this.Close();
			}
		}

		private void CustomForm_Paint(object sender, PaintEventArgs e) {
			e.Graphics.DrawRectangle(Pens.Red, this.rectangle);
		}
	}
}
