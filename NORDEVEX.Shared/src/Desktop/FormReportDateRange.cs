/*
 * A modal dialog that edits one IReportDate. Load fills the period and policy lists and selects
 * the entries that match the held values. Picking a period shows the Custom or PayPeriod panel,
 * and policy or periods-back changes recompute the shown pay dates. OK checks the chosen mode and
 * closes the dialog, after which the caller reads ReportDate, which writes the controls back into
 * the same instance. Read ReportDate only after Load has bound the period combo, because its cast
 * needs a selected item.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NORDEVEX.Shared.Interfaces;

#endregion

namespace NORDEVEX.Shared.Desktop
{
	public class FormReportDateRange : Forms.TamForm
	{
		/// <summary>
		/// The single instance that Load reads from and the ReportDate getter writes into, so
		/// callers get back the object they passed in.
		/// </summary>
		private readonly IReportDate reportDate;

		private IContainer components;
		private ComboBox comboBox_DateRange;
		private GroupBox groupBox_AtCustomDateRange;
		private Label label6;
		private DateTimePicker dateTimePicker_Start;
		private Label label5;
		private DateTimePicker dateTimePicker_End;
		private Label label1;
		private Button button_Cancel;
		private Button button_Ok;
		private GroupBox groupBox_AtPayPeriodSel;
		private NumericUpDown numericUpDown_AtPayPeriodBack;
		private Label label13;
		private Label label12;
		private ComboBox comboBox_AtPayPeriodPolicy;
		private Label label_PayDateEnd;
		private Label label_PayDateStart;
		private Label label_start;
		private Label label_end;
		private TableLayoutPanel tableLayoutPanel1;
		private FlowLayoutPanel flowLayoutPanel1;
		private TableLayoutPanel tableLayoutPanel2;
		private FlowLayoutPanel flowLayoutPanel2;

		public FormReportDateRange(IReportDate reportDate)
		{
			InitializeComponent();

			this.reportDate = reportDate;
		}

		/// <summary>
		/// Uses a fresh report date from Dependencies, so the dialog opens with whatever defaults
		/// that instance holds.
		/// </summary>
		public FormReportDateRange()
			: this(Dependencies.CreateReportDate())
		{
		}

		public IReportDate ReportDate
		{
			get
			{
				// Every read copies the current control values into the same reportDate instance
				// and returns it.
				reportDate.Period = ((EnumVisualizer<En_ReportPeriods>) comboBox_DateRange.SelectedItem).Value;
				// With no policy selected the saved policy id stays.
				reportDate.PayPeriodPolicyId = (comboBox_AtPayPeriodPolicy.SelectedItem as IPolicyContainer)?.id ?? reportDate.PayPeriodPolicyId;
				// The cast drops any fraction, and the spinner allows whole numbers from 0 to 999.
				reportDate.PayPeriodBack = (int) numericUpDown_AtPayPeriodBack.Value;
				reportDate.CustomDateStart = dateTimePicker_Start.Value;
				reportDate.CustomDateEnd = dateTimePicker_End.Value;
				return reportDate;
			}
		}

		private void ComboBoxAtDateRangeSelectedIndexChanged(object sender, EventArgs e)
		{
			// Both panels are hidden first, so presets other than Custom and PayPeriod show
			// neither.
			groupBox_AtCustomDateRange.Visible = false;
			groupBox_AtPayPeriodSel.Visible = false;

			switch (((EnumVisualizer<En_ReportPeriods>) comboBox_DateRange.SelectedItem).Value)
			{
				case En_ReportPeriods.Custom:
					groupBox_AtCustomDateRange.Visible = true;
					break;

				case En_ReportPeriods.PayPeriod:
					groupBox_AtPayPeriodSel.Visible = true;
					break;
			}
		}

		private void FormReportDateRangeLoad(object sender, EventArgs e)
		{
			// Binding a DataSource raises SelectedIndexChanged, which runs the handlers above
			// during load.
			comboBox_DateRange.DataSource = GlobalSettings.ToEnumVisual<En_ReportPeriods>();
			comboBox_AtPayPeriodPolicy.DataSource =
				new List<IPolicyContainer>(GlobalSettings.LoadPolicies(true).Values);

			// Both DataSources are bound before any selection is made, so Find searches the bound
			// lists.
			comboBox_DateRange.SelectedItem = ((List<EnumVisualizer<En_ReportPeriods>>) comboBox_DateRange.DataSource).Find(v => v.Value == reportDate.Period);
			// If the saved policy id is not in the list, the combo keeps the item it selected on
			// binding.
			comboBox_AtPayPeriodPolicy.SelectedItem = ((List<IPolicyContainer>) comboBox_AtPayPeriodPolicy.DataSource).Find(p => p.id == reportDate.PayPeriodPolicyId) ?? comboBox_AtPayPeriodPolicy.SelectedItem;
			// This step runs after the policy is selected. Selecting the policy computed the pay
			// dates with the spinner's old value, for example 0. Setting a saved value of 2 then
			// raises ValueChanged, which recomputes the dates with 2. If the saved value equals
			// the spinner's current value, no event fires.
			numericUpDown_AtPayPeriodBack.Value = reportDate.PayPeriodBack;
			dateTimePicker_Start.Value = reportDate.CustomDateStart;
			dateTimePicker_End.Value = reportDate.CustomDateEnd;
		}

		/// <summary>
		/// Returning without setting DialogResult keeps the dialog open. Only Custom and PayPeriod
		/// are checked; a start equal to the end passes.
		/// </summary>
		private void ButtonOkClick(object sender, EventArgs e)
		{
			switch (((EnumVisualizer<En_ReportPeriods>) comboBox_DateRange.SelectedItem).Value)
			{
				case En_ReportPeriods.Custom:
					if (dateTimePicker_Start.Value > dateTimePicker_End.Value)
					{
						Messages.Warning(Messages.StartEndCompare);
						return;
					}
					break;

				case En_ReportPeriods.PayPeriod:
					// SelectedIndex is -1 when the policy list loaded empty.
					if (comboBox_AtPayPeriodPolicy.SelectedIndex < 0)
					{
						Messages.Warning(Messages.PolicyNotSelected);
						return;
					}
					break;

				default:
					break;
			}

			// Setting DialogResult closes the modal dialog with OK.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Shared by the policy combo's SelectedIndexChanged and the periods-back spinner's
		/// ValueChanged, so either change recomputes the displayed pay dates.
		/// </summary>
		private void ComboBoxAtPayPeriodPolicySelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedItem is null while the policy list is empty or not yet bound; nothing is
			// computed then.
			if (comboBox_AtPayPeriodPolicy.SelectedItem == null) return;

			// startDate goes in as the policy's PayStartDate and comes back through ref as the
			// computed period start.
			DateTime startDate = ((IPolicyContainer) comboBox_AtPayPeriodPolicy.SelectedItem).PayStartDate,
				endDate;

			// The call gets the policy's period kind, the periods-back count and the semimonthly
			// days, and fills both dates.
			GlobalSettings.GetCurrentPayPeriod(ref startDate,
				out endDate,
				((IPolicyContainer) comboBox_AtPayPeriodPolicy.SelectedItem).PayPeriod,
				(int) numericUpDown_AtPayPeriodBack.Value,
				((IPolicyContainer) comboBox_AtPayPeriodPolicy.SelectedItem).SemimonthlyDays);

			label_PayDateStart.Text = startDate.ToShortDateString();
			label_PayDateEnd.Text = endDate.ToShortDateString();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Enter triggers OK through AcceptButton, and Esc or Cancel closes the dialog with
		/// DialogResult.Cancel through CancelButton. The spinner's ValueChanged reuses the
		/// policy-change handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.comboBox_DateRange = new ComboBox();
			this.groupBox_AtCustomDateRange = new GroupBox();
			this.label6 = new Label();
			this.dateTimePicker_Start = new DateTimePicker();
			this.label5 = new Label();
			this.dateTimePicker_End = new DateTimePicker();
			this.label1 = new Label();
			this.button_Cancel = new Button();
			this.button_Ok = new Button();
			this.groupBox_AtPayPeriodSel = new GroupBox();
			this.tableLayoutPanel2 = new TableLayoutPanel();
			this.label_start = new Label();
			this.label_end = new Label();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.label12 = new Label();
			this.comboBox_AtPayPeriodPolicy = new ComboBox();
			this.label13 = new Label();
			this.numericUpDown_AtPayPeriodBack = new NumericUpDown();
			this.label_PayDateEnd = new Label();
			this.label_PayDateStart = new Label();
			this.flowLayoutPanel1 = new FlowLayoutPanel();
			this.flowLayoutPanel2 = new FlowLayoutPanel();
			this.groupBox_AtCustomDateRange.SuspendLayout();
			this.groupBox_AtPayPeriodSel.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((ISupportInitialize) (this.numericUpDown_AtPayPeriodBack)).BeginInit();
			this.flowLayoutPanel1.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboBox_DateRange
			// 
			this.comboBox_DateRange.BackColor = SystemColors.Window;
			this.comboBox_DateRange.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox_DateRange.FlatStyle = FlatStyle.Popup;
			this.comboBox_DateRange.ForeColor = Color.FromArgb(55, 60, 150);
			this.comboBox_DateRange.FormattingEnabled = true;
			this.comboBox_DateRange.Location = new Point(3, 16);
			this.comboBox_DateRange.Name = "comboBox_DateRange";
			this.comboBox_DateRange.Size = new Size(346, 21);
			this.comboBox_DateRange.TabIndex = 1;
			this.toolTip_Help.SetToolTip(this.comboBox_DateRange, "Select time period of the report.");
			this.comboBox_DateRange.SelectedIndexChanged += new EventHandler(this.ComboBoxAtDateRangeSelectedIndexChanged);
			// 
			// groupBox_AtCustomDateRange
			// 
			this.groupBox_AtCustomDateRange.Controls.Add(this.label6);
			this.groupBox_AtCustomDateRange.Controls.Add(this.dateTimePicker_Start);
			this.groupBox_AtCustomDateRange.Controls.Add(this.label5);
			this.groupBox_AtCustomDateRange.Controls.Add(this.dateTimePicker_End);
			this.groupBox_AtCustomDateRange.ForeColor = Color.FromArgb(55, 60, 150);
			this.groupBox_AtCustomDateRange.Location = new Point(12, 52);
			this.groupBox_AtCustomDateRange.Name = "groupBox_AtCustomDateRange";
			this.groupBox_AtCustomDateRange.Size = new Size(315, 67);
			this.groupBox_AtCustomDateRange.TabIndex = 7;
			this.groupBox_AtCustomDateRange.TabStop = false;
			this.groupBox_AtCustomDateRange.Text = "Custom";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new Point(11, 18);
			this.label6.Name = "label6";
			this.label6.Size = new Size(29, 13);
			this.label6.TabIndex = 0;
			this.label6.Text = "Start";
			this.toolTip_Help.SetToolTip(this.label6, "Enter start date of the custom time period.");
			// 
			// dateTimePicker_Start
			// 
			this.dateTimePicker_Start.CalendarForeColor = Color.FromArgb(55, 60, 150);
			this.dateTimePicker_Start.CalendarTitleBackColor = Color.FromArgb(186, 210, 237);
			this.dateTimePicker_Start.CalendarTitleForeColor = Color.FromArgb(55, 60, 150);
			this.dateTimePicker_Start.CalendarTrailingForeColor = Color.FromArgb(186, 210, 237);
			this.dateTimePicker_Start.Checked = false;
			this.dateTimePicker_Start.Format = DateTimePickerFormat.Short;
			this.dateTimePicker_Start.Location = new Point(11, 34);
			this.dateTimePicker_Start.MaxDate = new DateTime(2099, 12, 31, 0, 0, 0, 0);
			this.dateTimePicker_Start.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateTimePicker_Start.Name = "dateTimePicker_Start";
			this.dateTimePicker_Start.Size = new Size(120, 20);
			this.dateTimePicker_Start.TabIndex = 1;
			this.toolTip_Help.SetToolTip(this.dateTimePicker_Start, "Enter start date of the custom time period.");
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new Point(182, 17);
			this.label5.Name = "label5";
			this.label5.Size = new Size(26, 13);
			this.label5.TabIndex = 2;
			this.label5.Text = "End";
			this.toolTip_Help.SetToolTip(this.label5, "Enter end date of the custom time period.");
			// 
			// dateTimePicker_End
			// 
			this.dateTimePicker_End.CalendarForeColor = Color.FromArgb(55, 60, 150);
			this.dateTimePicker_End.CalendarTitleBackColor = Color.FromArgb(186, 210, 237);
			this.dateTimePicker_End.CalendarTitleForeColor = Color.FromArgb(55, 60, 150);
			this.dateTimePicker_End.CalendarTrailingForeColor = Color.FromArgb(186, 210, 237);
			this.dateTimePicker_End.Checked = false;
			this.dateTimePicker_End.Format = DateTimePickerFormat.Short;
			this.dateTimePicker_End.Location = new Point(182, 33);
			this.dateTimePicker_End.MaxDate = new DateTime(2099, 12, 31, 0, 0, 0, 0);
			this.dateTimePicker_End.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateTimePicker_End.Name = "dateTimePicker_End";
			this.dateTimePicker_End.Size = new Size(120, 20);
			this.dateTimePicker_End.TabIndex = 3;
			this.toolTip_Help.SetToolTip(this.dateTimePicker_End, "Enter end date of the custom time period.");
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = Color.FromArgb(55, 60, 150);
			this.label1.Location = new Point(3, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(96, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Select Time Period";
			this.toolTip_Help.SetToolTip(this.label1, "Select time period of the report.");
			// 
			// button_Cancel
			// 
			this.button_Cancel.BackColor = Color.FromArgb(180, 210, 230);
			this.button_Cancel.DialogResult = DialogResult.Cancel;
			this.button_Cancel.FlatAppearance.BorderColor = Color.FromArgb(128, 128, 255);
			this.button_Cancel.FlatAppearance.MouseDownBackColor = Color.FromArgb(199, 216, 237);
			this.button_Cancel.FlatAppearance.MouseOverBackColor = Color.FromArgb(216, 233, 245);
			this.button_Cancel.FlatStyle = FlatStyle.Flat;
			this.button_Cancel.ForeColor = Color.FromArgb(55, 60, 150);
			this.button_Cancel.Image = Images.Cancel;
			this.button_Cancel.ImageAlign = ContentAlignment.MiddleLeft;
			this.button_Cancel.Location = new Point(256, 3);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new Size(90, 35);
			this.button_Cancel.TabIndex = 4;
			this.button_Cancel.Text = "Cancel";
			this.button_Cancel.TextAlign = ContentAlignment.MiddleRight;
			this.button_Cancel.UseVisualStyleBackColor = false;
			// 
			// button_Ok
			// 
			this.button_Ok.BackColor = Color.FromArgb(180, 210, 230);
			this.button_Ok.FlatAppearance.BorderColor = Color.FromArgb(128, 128, 255);
			this.button_Ok.FlatAppearance.MouseDownBackColor = Color.FromArgb(199, 216, 237);
			this.button_Ok.FlatAppearance.MouseOverBackColor = Color.FromArgb(216, 233, 245);
			this.button_Ok.FlatStyle = FlatStyle.Flat;
			this.button_Ok.ForeColor = Color.FromArgb(55, 60, 150);
			this.button_Ok.Image = Images.Apply;
			this.button_Ok.ImageAlign = ContentAlignment.MiddleLeft;
			this.button_Ok.Location = new Point(160, 3);
			this.button_Ok.Name = "button_Ok";
			this.button_Ok.Size = new Size(90, 35);
			this.button_Ok.TabIndex = 3;
			this.button_Ok.Text = "OK";
			this.button_Ok.TextAlign = ContentAlignment.MiddleRight;
			this.button_Ok.UseVisualStyleBackColor = false;
			this.button_Ok.Click += new EventHandler(this.ButtonOkClick);
			// 
			// groupBox_AtPayPeriodSel
			// 
			this.groupBox_AtPayPeriodSel.Controls.Add(this.tableLayoutPanel2);
			this.groupBox_AtPayPeriodSel.Controls.Add(this.tableLayoutPanel1);
			this.groupBox_AtPayPeriodSel.ForeColor = Color.FromArgb(55, 60, 150);
			this.groupBox_AtPayPeriodSel.Location = new Point(12, 53);
			this.groupBox_AtPayPeriodSel.Name = "groupBox_AtPayPeriodSel";
			this.groupBox_AtPayPeriodSel.Size = new Size(346, 80);
			this.groupBox_AtPayPeriodSel.TabIndex = 2;
			this.groupBox_AtPayPeriodSel.TabStop = false;
			this.groupBox_AtPayPeriodSel.Text = "Pay Period Policy";
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 4;
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel2.Controls.Add(this.label_PayDateStart, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.label_start, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.label_end, 2, 0);
			this.tableLayoutPanel2.Controls.Add(this.label_PayDateEnd, 3, 0);
			this.tableLayoutPanel2.Location = new Point(3, 60);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel2.Size = new Size(343, 14);
			this.tableLayoutPanel2.TabIndex = 9;
			// 
			// label_start
			// 
			this.label_start.AutoSize = true;
			this.label_start.ForeColor = Color.FromArgb(55, 60, 150);
			this.label_start.Location = new Point(3, 0);
			this.label_start.Name = "label_start";
			this.label_start.Size = new Size(29, 13);
			this.label_start.TabIndex = 5;
			this.label_start.Text = "Start";
			// 
			// label_end
			// 
			this.label_end.AutoSize = true;
			this.label_end.ForeColor = Color.FromArgb(55, 60, 150);
			this.label_end.Location = new Point(176, 0);
			this.label_end.Name = "label_end";
			this.label_end.Size = new Size(26, 13);
			this.label_end.TabIndex = 7;
			this.label_end.Text = "End";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.label12, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.comboBox_AtPayPeriodPolicy, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.label13, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.numericUpDown_AtPayPeriodBack, 1, 1);
			this.tableLayoutPanel1.Location = new Point(3, 15);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.Size = new Size(343, 42);
			this.tableLayoutPanel1.TabIndex = 8;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new Point(3, 0);
			this.label12.Name = "label12";
			this.label12.Size = new Size(56, 13);
			this.label12.TabIndex = 0;
			this.label12.Text = "Pay Policy";
			this.toolTip_Help.SetToolTip(this.label12, "Choose pay policy according to pay periods\r\nof which you want to generate a report.");
			// 
			// comboBox_AtPayPeriodPolicy
			// 
			this.comboBox_AtPayPeriodPolicy.BackColor = SystemColors.Window;
			this.comboBox_AtPayPeriodPolicy.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox_AtPayPeriodPolicy.FlatStyle = FlatStyle.Popup;
			this.comboBox_AtPayPeriodPolicy.ForeColor = Color.FromArgb(55, 60, 150);
			this.comboBox_AtPayPeriodPolicy.FormattingEnabled = true;
			this.comboBox_AtPayPeriodPolicy.Location = new Point(3, 16);
			this.comboBox_AtPayPeriodPolicy.Name = "comboBox_AtPayPeriodPolicy";
			this.comboBox_AtPayPeriodPolicy.Size = new Size(182, 21);
			this.comboBox_AtPayPeriodPolicy.TabIndex = 1;
			this.toolTip_Help.SetToolTip(this.comboBox_AtPayPeriodPolicy, "Choose pay policy according to pay periods\r\nof which you want to generate a report.");
			this.comboBox_AtPayPeriodPolicy.SelectedIndexChanged += new EventHandler(this.ComboBoxAtPayPeriodPolicySelectedIndexChanged);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new Point(211, 0);
			this.label13.Name = "label13";
			this.label13.Size = new Size(91, 13);
			this.label13.TabIndex = 3;
			this.label13.Text = "Pay Periods Back";
			this.toolTip_Help.SetToolTip(this.label13, "Enter how many pay periods you want to go back.");
			// 
			// numericUpDown_AtPayPeriodBack
			// 
			this.numericUpDown_AtPayPeriodBack.BackColor = SystemColors.Window;
			this.numericUpDown_AtPayPeriodBack.ForeColor = Color.FromArgb(55, 60, 150);
			this.numericUpDown_AtPayPeriodBack.Location = new Point(211, 16);
			this.numericUpDown_AtPayPeriodBack.Maximum = new decimal(new int[] {999, 0, 0, 0});
			this.numericUpDown_AtPayPeriodBack.Name = "numericUpDown_AtPayPeriodBack";
			this.numericUpDown_AtPayPeriodBack.Size = new Size(129, 20);
			this.numericUpDown_AtPayPeriodBack.TabIndex = 4;
			this.toolTip_Help.SetToolTip(this.numericUpDown_AtPayPeriodBack, "Enter how many pay periods you want to go back.");
			this.numericUpDown_AtPayPeriodBack.ValueChanged += new EventHandler(this.ComboBoxAtPayPeriodPolicySelectedIndexChanged);
			// 
			// label_PayDateEnd
			// 
			this.label_PayDateEnd.AutoSize = true;
			this.label_PayDateEnd.ForeColor = Color.FromArgb(55, 60, 150);
			this.label_PayDateEnd.Location = new Point(208, 0);
			this.label_PayDateEnd.Name = "label_PayDateEnd";
			this.label_PayDateEnd.Size = new Size(0, 13);
			this.label_PayDateEnd.TabIndex = 0;
			// 
			// label_PayDateStart
			// 
			this.label_PayDateStart.AutoSize = true;
			this.label_PayDateStart.ForeColor = Color.FromArgb(55, 60, 150);
			this.label_PayDateStart.Location = new Point(38, 0);
			this.label_PayDateStart.Name = "label_PayDateStart";
			this.label_PayDateStart.Size = new Size(0, 13);
			this.label_PayDateStart.TabIndex = 6;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this.label1);
			this.flowLayoutPanel1.Controls.Add(this.comboBox_DateRange);
			this.flowLayoutPanel1.Location = new Point(15, 6);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new Size(353, 41);
			this.flowLayoutPanel1.TabIndex = 8;
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.Controls.Add(this.button_Cancel);
			this.flowLayoutPanel2.Controls.Add(this.button_Ok);
			this.flowLayoutPanel2.FlowDirection = FlowDirection.RightToLeft;
			this.flowLayoutPanel2.Location = new Point(15, 133);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Size = new Size(349, 41);
			this.flowLayoutPanel2.TabIndex = 9;
			// 
			// FormReportDateRange
			// 
			this.AcceptButton = this.button_Ok;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new Size(370, 190);
			this.Controls.Add(this.flowLayoutPanel2);
			this.Controls.Add(this.flowLayoutPanel1);
			this.Controls.Add(this.groupBox_AtPayPeriodSel);
			this.Controls.Add(this.groupBox_AtCustomDateRange);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormReportDateRange";
			this.Text = "Time Period";
			this.Load += new EventHandler(this.FormReportDateRangeLoad);
			this.groupBox_AtCustomDateRange.ResumeLayout(false);
			this.groupBox_AtCustomDateRange.PerformLayout();
			this.groupBox_AtPayPeriodSel.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((ISupportInitialize) (this.numericUpDown_AtPayPeriodBack)).EndInit();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.flowLayoutPanel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
