/*
 * Shows the about dialog, with Application.ProductVersion appended to "Версия".
 */
using System;
using System.Windows.Forms;

namespace RalviTix {
	public partial class AboutForm : Form {
		public AboutForm() {
			InitializeComponent();
			this.lblVersion.Text = "Версия " + Application.ProductVersion;
		}
	}
}
