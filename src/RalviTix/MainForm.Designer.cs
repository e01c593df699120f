namespace RalviTix
{
	partial class MainForm
	{
		/// <summary>
		///  Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox picClipboard;
		private System.Windows.Forms.Button btnSend;
		private System.Windows.Forms.LinkLabel lnkOpen;
		private System.Windows.Forms.TextBox txtLink;
		private System.Windows.Forms.Label lblHint;
		private System.Windows.Forms.TextBox txtCaption;
		private System.Windows.Forms.NotifyIcon trayIcon;
		private System.Windows.Forms.ContextMenuStrip trayIconMenu;
		private System.Windows.Forms.ToolStripMenuItem mnuClose;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem mnuScreen;
		private System.Windows.Forms.ToolStripMenuItem mnuWindow;
		private System.Windows.Forms.ToolStripMenuItem mnuRectangle;
		private System.Windows.Forms.ToolStripMenuItem mnuAbout;
		private System.Windows.Forms.ToolStripMenuItem mnuShow;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem mnuUsage;
		private System.Windows.Forms.ToolStripMenuItem mnuAutoLaunch;

		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		///  Required method for Designer support - do not modify
		///  the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.btnSend = new System.Windows.Forms.Button();
            this.lnkOpen = new System.Windows.Forms.LinkLabel();
            this.txtLink = new System.Windows.Forms.TextBox();
            this.lblHint = new System.Windows.Forms.Label();
            this.txtCaption = new System.Windows.Forms.TextBox();
            this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.trayIconMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRectangle = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuShow = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUsage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuClose = new System.Windows.Forms.ToolStripMenuItem();
            this.picClipboard = new System.Windows.Forms.PictureBox();
            this.mnuAutoLaunch = new System.Windows.Forms.ToolStripMenuItem();
            this.trayIconMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picClipboard)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSend
            // 
            this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSend.Location = new System.Drawing.Point(12, 200);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(260, 23);
            this.btnSend.TabIndex = 1;
            this.btnSend.Tag = "Получить и скопировать ссылку";
            this.btnSend.Text = "Получить и скопировать ссылку";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            this.btnSend.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            // 
            // lnkOpen
            // 
            this.lnkOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lnkOpen.AutoSize = true;
            this.lnkOpen.Location = new System.Drawing.Point(215, 232);
            this.lnkOpen.Name = "lnkOpen";
            this.lnkOpen.Size = new System.Drawing.Size(57, 13);
            this.lnkOpen.TabIndex = 2;
            this.lnkOpen.TabStop = true;
            this.lnkOpen.Text = "Открыть…";
            this.lnkOpen.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkOpen_LinkClicked);
            // 
            // txtLink
            // 
            this.txtLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLink.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtLink.ForeColor = System.Drawing.Color.Blue;
            this.txtLink.Location = new System.Drawing.Point(12, 229);
            this.txtLink.Name = "txtLink";
            this.txtLink.ReadOnly = true;
            this.txtLink.Size = new System.Drawing.Size(197, 20);
            this.txtLink.TabIndex = 3;
            this.txtLink.Text = "http://screenshots.example/i/g_VT3pnAAEhQ";
            this.txtLink.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            // 
            // lblHint
            // 
            this.lblHint.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHint.Location = new System.Drawing.Point(12, 12);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new System.Drawing.Size(260, 150);
            this.lblHint.TabIndex = 4;
            this.lblHint.Text = "Сделайте снимок с\u00A0помощью клавиш:\r\nPrtScrn — весь экран;\r\nAlt+PrtScrn — текущее о" +
    "кно;\r\nShift+PrtScrn — произвольный участок.\r\n\r\nКогда всё\u00A0получится, вы\u00A0получите " +
    "ссылку на\u00A0изображение в\u00A0интернете.";
            this.lblHint.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtCaption
            // 
            this.txtCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCaption.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtCaption.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtCaption.Location = new System.Drawing.Point(12, 174);
            this.txtCaption.Name = "txtCaption";
            this.txtCaption.Size = new System.Drawing.Size(260, 20);
            this.txtCaption.TabIndex = 5;
            this.txtCaption.Tag = "Подпись (необязательно)";
            this.txtCaption.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtCaption.TextChanged += new System.EventHandler(this.txtCaption_TextChanged);
            this.txtCaption.Enter += new System.EventHandler(this.txtCaption_Enter);
            this.txtCaption.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.txtCaption.Leave += new System.EventHandler(this.txtCaption_Leave);
            // 
            // trayIcon
            // 
            this.trayIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.trayIcon.BalloonTipTitle = "RalviTix";
            this.trayIcon.ContextMenuStrip = this.trayIconMenu;
            this.trayIcon.Text = "RalviTix";
            this.trayIcon.Visible = true;
            this.trayIcon.DoubleClick += new System.EventHandler(this.trayIcon_DoubleClick);
            // 
            // trayIconMenu
            // 
            this.trayIconMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuScreen,
            this.mnuWindow,
            this.mnuRectangle,
            this.toolStripSeparator1,
            this.mnuShow,
            this.mnuUsage,
            this.mnuAbout,
            this.toolStripSeparator2,
            this.mnuAutoLaunch,
            this.mnuClose});
            this.trayIconMenu.Name = "trayIconMenu";
            this.trayIconMenu.Size = new System.Drawing.Size(202, 214);
            this.trayIconMenu.Opening += new System.ComponentModel.CancelEventHandler(this.trayIconMenu_Opening);
            // 
            // mnuScreen
            // 
            this.mnuScreen.Name = "mnuScreen";
            this.mnuScreen.Size = new System.Drawing.Size(201, 22);
            this.mnuScreen.Text = "Весь экран";
            this.mnuScreen.Click += new System.EventHandler(this.mnuScreen_Click);
            // 
            // mnuWindow
            // 
            this.mnuWindow.Name = "mnuWindow";
            this.mnuWindow.Size = new System.Drawing.Size(201, 22);
            this.mnuWindow.Text = "Текущее окно";
            this.mnuWindow.Click += new System.EventHandler(this.mnuWindow_Click);
            // 
            // mnuRectangle
            // 
            this.mnuRectangle.Name = "mnuRectangle";
            this.mnuRectangle.Size = new System.Drawing.Size(201, 22);
            this.mnuRectangle.Text = "Произвольная область";
            this.mnuRectangle.Click += new System.EventHandler(this.mnuRectangle_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(198, 6);
            // 
            // mnuShow
            // 
            this.mnuShow.Name = "mnuShow";
            this.mnuShow.Size = new System.Drawing.Size(201, 22);
            this.mnuShow.Tag = "Скрыть";
            this.mnuShow.Text = "Показать";
            this.mnuShow.Click += new System.EventHandler(this.trayIcon_DoubleClick);
            // 
            // mnuUsage
            // 
            this.mnuUsage.Name = "mnuUsage";
            this.mnuUsage.Size = new System.Drawing.Size(201, 22);
            this.mnuUsage.Text = "Использование";
            this.mnuUsage.Click += new System.EventHandler(this.mnuUsage_Click);
            // 
            // mnuAbout
            // 
            this.mnuAbout.Name = "mnuAbout";
            this.mnuAbout.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.mnuAbout.Size = new System.Drawing.Size(201, 22);
            this.mnuAbout.Text = "О программе…";
            this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(198, 6);
            // 
            // mnuClose
            // 
            this.mnuClose.Name = "mnuClose";
            this.mnuClose.ShortcutKeys = System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt;
            this.mnuClose.Size = new System.Drawing.Size(201, 22);
            this.mnuClose.Text = "Выход";
            this.mnuClose.Click += new System.EventHandler(this.mnuClose_Click);
            // 
            // picClipboard
            // 
            this.picClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picClipboard.Location = new System.Drawing.Point(12, 12);
            this.picClipboard.Name = "picClipboard";
            this.picClipboard.Size = new System.Drawing.Size(260, 150);
            this.picClipboard.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picClipboard.TabIndex = 0;
            this.picClipboard.TabStop = false;
            // 
            // mnuAutoLaunch
            // 
            this.mnuAutoLaunch.Checked = true;
            this.mnuAutoLaunch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuAutoLaunch.Name = "mnuAutoLaunch";
            this.mnuAutoLaunch.Size = new System.Drawing.Size(201, 22);
            this.mnuAutoLaunch.Text = "Автозагрузка";
            this.mnuAutoLaunch.Click += new System.EventHandler(this.mnuAutoLaunch_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.txtCaption);
            this.Controls.Add(this.lblHint);
            this.Controls.Add(this.txtLink);
            this.Controls.Add(this.lnkOpen);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.picClipboard);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(200, 200);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RalviTix";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.MainForm_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.trayIconMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picClipboard)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion
	}
}
