namespace NORDEVEX.Shared.Controls
{
	partial class MultiselectCalendar
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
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

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.listBox_Selected = new System.Windows.Forms.ListBox();
			this.numericUpDown_Year = new System.Windows.Forms.NumericUpDown();
			this.label_Month = new System.Windows.Forms.Label();
			this.panel_Calendar = new System.Windows.Forms.Panel();
			this.button_Next = new System.Windows.Forms.Button();
			this.button_Prev = new System.Windows.Forms.Button();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			System.Windows.Forms.ToolStripMenuItem jToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem fToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem mToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem aToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem mToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem jToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem jToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem aToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem sToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem oToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem nToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem dToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolTip_Help = new System.Windows.Forms.ToolTip(this.components);
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
			this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Year)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			this.flowLayoutPanel3.SuspendLayout();
			this.flowLayoutPanel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// listBox_Selected
			// 
			this.listBox_Selected.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(225)))), ((int)(((byte)(240)))));
			this.listBox_Selected.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(60)))), ((int)(((byte)(150)))));
			this.listBox_Selected.FormattingEnabled = true;
			this.listBox_Selected.IntegralHeight = false;
			this.listBox_Selected.Location = new System.Drawing.Point(204, 0);
			this.listBox_Selected.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
			this.listBox_Selected.Name = "listBox_Selected";
			this.listBox_Selected.Size = new System.Drawing.Size(130, 171);
			this.listBox_Selected.TabIndex = 5;
			this.listBox_Selected.DoubleClick += new System.EventHandler(this.ListBoxSelectedDoubleClick);
			this.listBox_Selected.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListBoxSelectedKeyDown);
			// 
			// numericUpDown_Year
			// 
			this.numericUpDown_Year.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(210)))), ((int)(((byte)(230)))));
			this.numericUpDown_Year.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(60)))), ((int)(((byte)(150)))));
			this.numericUpDown_Year.Location = new System.Drawing.Point(117, 3);
			this.numericUpDown_Year.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.numericUpDown_Year.Maximum = new decimal(new int[] {
            2099,
            0,
            0,
            0});
			this.numericUpDown_Year.Minimum = new decimal(new int[] {
            1900,
            0,
            0,
            0});
			this.numericUpDown_Year.Name = "numericUpDown_Year";
			this.numericUpDown_Year.Size = new System.Drawing.Size(49, 20);
			this.numericUpDown_Year.TabIndex = 2;
			this.toolTip_Help.SetToolTip(this.numericUpDown_Year, "Enter the year.");
			this.numericUpDown_Year.Value = new decimal(new int[] {
            1900,
            0,
            0,
            0});
			this.numericUpDown_Year.ValueChanged += new System.EventHandler(this.NumericUpDownYearValueChanged);
			// 
			// label_Month
			// 
			this.label_Month.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label_Month.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(60)))), ((int)(((byte)(150)))));
			this.label_Month.Location = new System.Drawing.Point(31, 3);
			this.label_Month.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.label_Month.Name = "label_Month";
			this.label_Month.Size = new System.Drawing.Size(83, 23);
			this.label_Month.TabIndex = 1;
			this.label_Month.Text = "label1";
			this.label_Month.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.toolTip_Help.SetToolTip(this.label_Month, "Right click and select the month.");
			this.label_Month.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LabelMonthMouseUp);
			// 
			// panel_Calendar
			// 
			this.panel_Calendar.Location = new System.Drawing.Point(3, 33);
			this.panel_Calendar.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.panel_Calendar.Name = "panel_Calendar";
			this.panel_Calendar.Size = new System.Drawing.Size(198, 137);
			this.panel_Calendar.TabIndex = 4;
			this.toolTip_Help.SetToolTip(this.panel_Calendar, "Click to select the day.");
			this.panel_Calendar.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelCalendarPaint);
			this.panel_Calendar.StyleChanged += new System.EventHandler(this.PanelCalendarSizeChanged);
			this.panel_Calendar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PanelCalendarMouseUp);
			// 
			// button_Next
			// 
			this.button_Next.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(210)))), ((int)(((byte)(230)))));
			this.button_Next.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.button_Next.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(216)))), ((int)(((byte)(237)))));
			this.button_Next.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
			this.button_Next.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Next.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.button_Next.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(60)))), ((int)(((byte)(150)))));
			this.button_Next.Location = new System.Drawing.Point(169, 3);
			this.button_Next.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.button_Next.Name = "button_Next";
			this.button_Next.Size = new System.Drawing.Size(25, 23);
			this.button_Next.TabIndex = 3;
			this.button_Next.Text = ">";
			this.toolTip_Help.SetToolTip(this.button_Next, "Click to go to next month.");
			this.button_Next.UseVisualStyleBackColor = false;
			this.button_Next.Click += new System.EventHandler(this.ButtonNextClick);
			// 
			// button_Prev
			// 
			this.button_Prev.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(210)))), ((int)(((byte)(230)))));
			this.button_Prev.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.button_Prev.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(216)))), ((int)(((byte)(237)))));
			this.button_Prev.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
			this.button_Prev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Prev.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.button_Prev.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(60)))), ((int)(((byte)(150)))));
			this.button_Prev.Location = new System.Drawing.Point(0, 3);
			this.button_Prev.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.button_Prev.Name = "button_Prev";
			this.button_Prev.Size = new System.Drawing.Size(25, 23);
			this.button_Prev.TabIndex = 0;
			this.button_Prev.Text = "<";
			this.toolTip_Help.SetToolTip(this.button_Prev, "Click to go to previous month.");
			this.button_Prev.UseVisualStyleBackColor = false;
			this.button_Prev.Click += new System.EventHandler(this.ButtonPrevClick);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(210)))), ((int)(((byte)(230)))));
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            jToolStripMenuItem,
            fToolStripMenuItem,
            mToolStripMenuItem,
            aToolStripMenuItem,
            mToolStripMenuItem1,
            jToolStripMenuItem1,
            jToolStripMenuItem2,
            aToolStripMenuItem1,
            sToolStripMenuItem,
            oToolStripMenuItem,
            nToolStripMenuItem,
            dToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(86, 268);
			// 
			// jToolStripMenuItem
			// 
			jToolStripMenuItem.Name = "jToolStripMenuItem";
			jToolStripMenuItem.Size = new System.Drawing.Size(85, 22);
			jToolStripMenuItem.Text = "J";
			jToolStripMenuItem.Click += new System.EventHandler(this.MonthToolStripMenuItemClick);
			// 
			// fToolStripMenuItem
			// 
			fToolStripMenuItem.Name = "fToolStripMenuItem";
			fToolStripMenuItem.Size = new System.Drawing.Size(85, 22);
			fToolStripMenuItem.Text = "F";
			fToolStripMenuItem.Click += new System.EventHandler(this.MonthToolStripMenuItemClick);
			// 
			// mToolStripMenuItem
			// 
			mToolStripMenuItem.Name = "mToolStripMenuItem";
			mToolStripMenuItem.Size = new System.Drawing.Size(85, 22);
			mToolStripMenuItem.Text = "M";
			mToolStripMenuItem.Click += new System.EventHandler(this.MonthToolStripMenuItemClick);
			// 
			// aToolStripMenuItem
			// 
			aToolStripMenuItem.Name = "aToolStripMenuItem";
			aToolStripMenuItem.Size = new System.Drawing.Size(85, 22);
			aToolStripMenuItem.Text = "A";
			aToolStripMenuItem.Click += new System.EventHandler(this.MonthToolStripMenuItemClick);
			// 
			// mToolStripMenuItem1
			// 
			mToolStripMenuItem1.Name = "mToolStripMenuItem1";
			mToolStripMenuItem1.Size = new System.Drawing.Size(85, 22);
			mToolStripMenuItem1.Text = "M";
			mToolStripMenuItem1.Click += new System.EventHandler(this.MonthToolStripMenuItemClick);
			// 
			// jToolStripMenuItem1
			// 
			jToolStripMenuItem1.Name = "jToolStripMenuItem1";
			jToolStripMenuItem1.Size = new System.Drawing.Size(85, 22);
			jToolStripMenuItem1.Text = "J";
			jToolStripMenuItem1.Click += new System.EventHandler(this.MonthToolStripMenuItemClick);
			// 
			// jToolStripMenuItem2
			// 
			jToolStripMenuItem2.Name = "jToolStripMenuItem2";
			jToolStripMenuItem2.Size = new System.Drawing.Size(85, 22);
			jToolStripMenuItem2.Text = "J";
			jToolStripMenuItem2.Click += new System.EventHandler(this.MonthToolStripMenuItemClick);
			// 
			// aToolStripMenuItem1
			// 
			aToolStripMenuItem1.Name = "aToolStripMenuItem1";
			aToolStripMenuItem1.Size = new System.Drawing.Size(85, 22);
			aToolStripMenuItem1.Text = "A";
			aToolStripMenuItem1.Click += new System.EventHandler(this.MonthToolStripMenuItemClick);
			// 
			// sToolStripMenuItem
			// 
			sToolStripMenuItem.Name = "sToolStripMenuItem";
			sToolStripMenuItem.Size = new System.Drawing.Size(85, 22);
			sToolStripMenuItem.Text = "S";
			sToolStripMenuItem.Click += new System.EventHandler(this.MonthToolStripMenuItemClick);
			// 
			// oToolStripMenuItem
			// 
			oToolStripMenuItem.Name = "oToolStripMenuItem";
			oToolStripMenuItem.Size = new System.Drawing.Size(85, 22);
			oToolStripMenuItem.Text = "O";
			oToolStripMenuItem.Click += new System.EventHandler(this.MonthToolStripMenuItemClick);
			// 
			// nToolStripMenuItem
			// 
			nToolStripMenuItem.Name = "nToolStripMenuItem";
			nToolStripMenuItem.Size = new System.Drawing.Size(85, 22);
			nToolStripMenuItem.Text = "N";
			nToolStripMenuItem.Click += new System.EventHandler(this.MonthToolStripMenuItemClick);
			// 
			// dToolStripMenuItem
			// 
			dToolStripMenuItem.Name = "dToolStripMenuItem";
			dToolStripMenuItem.Size = new System.Drawing.Size(85, 22);
			dToolStripMenuItem.Text = "D";
			dToolStripMenuItem.Click += new System.EventHandler(this.MonthToolStripMenuItemClick);
			// 
			// toolTip_Help
			// 
			this.toolTip_Help.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
			this.toolTip_Help.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(60)))), ((int)(((byte)(150)))));
			this.toolTip_Help.OwnerDraw = true;
			this.toolTip_Help.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.toolTip_Help.ToolTipTitle = "Quick Help";
			this.toolTip_Help.UseFading = false;
			this.toolTip_Help.Popup += new System.Windows.Forms.PopupEventHandler(this.ToolTipHelpPopup);
			this.toolTip_Help.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.ToolTipHelpDraw);
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.Controls.Add(this.button_Prev);
			this.flowLayoutPanel2.Controls.Add(this.label_Month);
			this.flowLayoutPanel2.Controls.Add(this.numericUpDown_Year);
			this.flowLayoutPanel2.Controls.Add(this.button_Next);
			this.flowLayoutPanel3.SetFlowBreak(this.flowLayoutPanel2, true);
			this.flowLayoutPanel2.Location = new System.Drawing.Point(3, 3);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Size = new System.Drawing.Size(198, 27);
			this.flowLayoutPanel2.TabIndex = 5;
			// 
			// flowLayoutPanel3
			// 
			this.flowLayoutPanel3.Controls.Add(this.flowLayoutPanel2);
			this.flowLayoutPanel3.Controls.Add(this.panel_Calendar);
			this.flowLayoutPanel3.Location = new System.Drawing.Point(0, 3);
			this.flowLayoutPanel3.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
			this.flowLayoutPanel3.Name = "flowLayoutPanel3";
			this.flowLayoutPanel3.Size = new System.Drawing.Size(204, 172);
			this.flowLayoutPanel3.TabIndex = 6;
			// 
			// flowLayoutPanel4
			// 
			this.flowLayoutPanel4.BackColor = System.Drawing.Color.Transparent;
			this.flowLayoutPanel4.Controls.Add(this.flowLayoutPanel3);
			this.flowLayoutPanel4.Controls.Add(this.listBox_Selected);
			this.flowLayoutPanel4.Location = new System.Drawing.Point(-3, 1);
			this.flowLayoutPanel4.Name = "flowLayoutPanel4";
			this.flowLayoutPanel4.Size = new System.Drawing.Size(337, 173);
			this.flowLayoutPanel4.TabIndex = 7;
			// 
			// MultiselectCalendar
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(225)))), ((int)(((byte)(240)))));
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.flowLayoutPanel4);
			this.Name = "MultiselectCalendar";
			this.Size = new System.Drawing.Size(333, 175);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Year)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.flowLayoutPanel2.ResumeLayout(false);
			this.flowLayoutPanel3.ResumeLayout(false);
			this.flowLayoutPanel4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		private System.Windows.Forms.ListBox listBox_Selected;
		private System.Windows.Forms.NumericUpDown numericUpDown_Year;
		private System.Windows.Forms.Label label_Month;
		private System.Windows.Forms.Panel panel_Calendar;
		private System.Windows.Forms.Button button_Next;
		private System.Windows.Forms.Button button_Prev;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolTip toolTip_Help;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;

		#endregion
	}
}
