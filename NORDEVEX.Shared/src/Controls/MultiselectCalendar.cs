/*
 * A user control that shows one month as a 6 by 7 grid of days painted straight onto a panel, lets
 * clicks toggle days in SelectedDays, and lists the selection as merged date ranges in a list box.
 * The CurrentMonth setter is the hub: the previous and next buttons, the year box, the month menu
 * and a list-box double-click all assign it, and it redraws through DrawMe. DrawMe fills
 * dayIndices and the days grid, then calls UpdateSelected to rebuild the list. Click hit-testing
 * reuses the cell sizes saved by the last DrawMe.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

using NORDEVEX.Shared;
using NORDEVEX.Shared.Forms;

namespace NORDEVEX.Shared.Controls
{
	/// <summary>
	/// Displays calendar which can select multiply dates. Design for use as user control.
	/// </summary>
	public partial class MultiselectCalendar : UserControl
	{
		/// <summary>
		/// One run of consecutive selected days shown as a single list-box entry; First is fixed at
		/// creation and UpdateSelected extends Second to the run's last day.
		/// </summary>
		private class Dates
		{
			internal Dates(DateTime first, DateTime second, string dateFormat)
			{
				this.First = first;
				this.Second = second;
				this.DateFormat = dateFormat;
			}

			internal DateTime First { get; private set; }

			internal DateTime Second { get; set;}

			string DateFormat {get;set;}

			public override string ToString()
			{
				// A one-day run prints a single date, a longer run prints "first - second"; a null
				// DateFormat falls back to the short date pattern "d".
				if (Second == First)
				{
					return First.ToString(DateFormat ?? "d");
				}
				else
				{
					return First.ToString(DateFormat ?? "d") + " - " + Second.ToString(DateFormat ?? "d");
				}
			}

			/// <summary>
			/// Comparing both ends lets UpdateSelected restore the list selection onto a newly
			/// built Dates with the same range; hashing First alone stays consistent because equal
			/// objects share First.
			/// </summary>
			public override bool Equals(object obj)
			{
				Dates date=obj as Dates;
				return (date!=null && date.First==this.First && date.Second==this.Second);
			}

			public override int GetHashCode()
			{
				return this.First.GetHashCode();
			}
		}

		/// <summary>
		/// Always the first day of the shown month, since the CurrentMonth setter drops the day.
		/// </summary>
		DateTime currentMonth;

		/// <summary>
		/// Pixel sizes of one cell and of the weekday header row from the last DrawMe;
		/// PanelCalendarMouseUp divides by them to find the clicked cell.
		/// </summary>
		float itemWidth, itemHeight, textHeght;

		readonly Color dayNameColor = Color.FromArgb(255, 150, 150);
		readonly Color dayForeColor = Color.FromArgb(55, 60, 150);
		readonly Color dayBackColor = Color.FromArgb(210, 225, 240);
		readonly Color dayDisableForeColor = SystemColors.GrayText;
		readonly Color dayDisableBackColor = Color.FromArgb(186, 210, 237);
		readonly Color daySelectedBackColor = Color.FromArgb(255, 150, 150);
		readonly Color daySelectedForeColor = Color.White;
		readonly Color daySelectedDisabledBackColor = Color.FromArgb(255, 150, 150);
		readonly Color daySelectedDisabledForeColor = SystemColors.GrayText;
		/// <summary>
		/// Maps each weekday to its grid column; rebuilt on every DrawMe from the current culture's
		/// first day of week.
		/// </summary>
		readonly Dictionary<DayOfWeek, int> dayIndices = new Dictionary<DayOfWeek,int>();
		/// <summary>
		/// The 42 dates on screen by row and column, including leading days of the previous month
		/// and trailing days of the next.
		/// </summary>
		readonly DateTime[,] days = new DateTime[6, 7];

		/// <summary>
		/// Initializes a new instance of the <see cref="MultiselectCalendar"/> class.
		/// </summary>
		public MultiselectCalendar()
		{
			// Must exist before CurrentMonth is set below, because that setter calls DrawMe, which
			// reads SelectedDays.
			this.SelectedDays = new List<DateTime>();

			this.InitializeComponent();

			this.CurrentMonth = DateTime.Now;
			GlobalSettings.TranslateMe(this, toolTip_Help);
			toolTip_Help.ToolTipTitle = GlobalSettings.TrStr(toolTip_Help.ToolTipTitle);

			// Each of the 12 menu items gets its invariant month name, bold for the starting
			// month, and a Tag holding the month number 1 to 12 that MonthToolStripMenuItemClick
			// reads back.
			for (int i = 0; i < contextMenuStrip1.Items.Count; i++)
			{
				contextMenuStrip1.Items[i].Text = CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(i + 1);
				contextMenuStrip1.Items[i].Font = new Font(contextMenuStrip1.Items[i].Font, (i + 1 == this.CurrentMonth.Month) ? FontStyle.Bold : FontStyle.Regular);
				contextMenuStrip1.Items[i].Tag = i + 1;
			}
			GlobalSettings.TranslateContextMenu(contextMenuStrip1);
			// The label was set from the "J/F/M..." placeholders above; show the renamed month.
			label_Month.Text = contextMenuStrip1.Items[this.CurrentMonth.Month - 1].Text;
		}

		/// <summary>
		/// Raised at the end of every CurrentMonth assignment, even when the month is unchanged.
		/// </summary>
		public event EventHandler CurrentMonthChaged;

		/// <summary>
		/// Gets or sets the current month.
		/// </summary>
		/// <value>The current month.</value>
		public DateTime CurrentMonth
		{
			get
			{
				return currentMonth;
			}
			set
			{
				// currentMonth is set before the year box changes, because that change raises
				// NumericUpDownYearValueChanged, which then finds the year already set. Years
				// outside 1900 to 2099 make the year box throw.
				currentMonth = new DateTime(value.Year, value.Month, 1);
				// Taking the text from the menu item keeps the label in step with the translated
				// month names.
				label_Month.Text = contextMenuStrip1.Items[value.Month-1].Text;

				this.numericUpDown_Year.Value = value.Year;

				DrawMe();

				if (CurrentMonthChaged != null)
					CurrentMonthChaged(this, EventArgs.Empty);
			}
		}

		public string DateFormat { get; set; }

		/// <summary>
		/// Gets or sets selected dates.
		/// </summary>
		/// <value>The selected days.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<DateTime> SelectedDays { get; set; }

		/// <summary>
		/// Selects the last range and jumps to the month of its first day through the double-click
		/// handler; an empty list does nothing.
		/// </summary>
		public void SelectLastItem()
		{
			if (listBox_Selected.Items.Count == 0)
				return;

			listBox_Selected.SelectedIndex = listBox_Selected.Items.Count - 1;
			ListBoxSelectedDoubleClick(null, null);
		}

		/// <summary>
		/// An index at or past the item count is ignored.
		/// </summary>
		public void SelectNthItem(int itemIndex)
		{
			if (listBox_Selected.Items.Count <= itemIndex )
				return;

			listBox_Selected.SelectedIndex = itemIndex;
			ListBoxSelectedDoubleClick(null, null);
		}

		/// <summary>
		/// Draws the calendar.
		/// </summary>
		void DrawMe()
		{
			// Drawing goes through CreateGraphics, so DrawMe can run outside a Paint event; the
			// next Paint calls DrawMe again and repaints the same picture.
			using (Graphics g = panel_Calendar.CreateGraphics())
			{
				// For a 198-pixel panel each column is 198 / 7, about 28.3 pixels wide.
				this.itemWidth = panel_Calendar.Width / 7f;

				DateTimeFormatInfo dateTimeFormatInfo = CultureInfo.InvariantCulture.DateTimeFormat;
				int index = 0;

				StringFormat stringFormat = (StringFormat)StringFormat.GenericTypographic.Clone();
				stringFormat.LineAlignment = StringAlignment.Center;
				stringFormat.Alignment = StringAlignment.Center;
				SolidBrush dayNameBrush = new SolidBrush(this.dayNameColor);

				// The header takes 1.1 times the font's line height and the six rows share the
				// rest; if textHeght were 14.3, a 137-pixel panel gives rows of (137 - 14.3) / 6,
				// about 20.45.
				this.textHeght = this.Font.GetHeight(g) * 1.1f;
				this.itemHeight = (panel_Calendar.Height - textHeght) / 6;

				g.Clear(dayBackColor);

				// Columns start at the culture's first weekday and run to Saturday, then the
				// second loop wraps from Sunday; with Monday first, Monday to Saturday get columns
				// 0 to 5 and Sunday gets 6.
				DayOfWeek firstDayOfWeek = Thread.CurrentThread.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
				for (DayOfWeek dayOfWeek = firstDayOfWeek; dayOfWeek <= DayOfWeek.Saturday; dayOfWeek++)
				{
					dayIndices[dayOfWeek] = index;
					g.DrawString(GlobalSettings.TrStr(dateTimeFormatInfo.AbbreviatedDayNames[(int)dayOfWeek]), this.Font, dayNameBrush, new RectangleF(itemWidth * index, 0, itemWidth, textHeght), stringFormat);
					index++;
				}

				for (DayOfWeek dayOfWeek = DayOfWeek.Sunday; dayOfWeek < firstDayOfWeek; dayOfWeek++)
				{
					dayIndices[dayOfWeek] = index;
					g.DrawString(GlobalSettings.TrStr(dateTimeFormatInfo.AbbreviatedDayNames[(int)dayOfWeek]), this.Font, dayNameBrush, new RectangleF(itemWidth * index, 0, itemWidth, textHeght), stringFormat);
					index++;
				}

				// Cells before the 1st in row 0 count back from it; if the 1st lands in column 2,
				// cells 0 and 1 get the 1st minus 2 days and minus 1 day.
				for (int i = 0; i < DateToColumnIndex(this.currentMonth); i++)
				{
					days[0, i] = this.currentMonth.AddDays(-DateToColumnIndex(this.currentMonth) + i);
				}

				// Each day of the month goes to row (column of the 1st + day - 1) / 7; with the
				// 1st in column 2, day 10 lands in row 11 / 7 = 1.
				for (int i = 1; i <= dateTimeFormatInfo.Calendar.GetDaysInMonth(this.currentMonth.Year, this.currentMonth.Month); i++)
				{
					DateTime d = this.currentMonth.AddDays(i - 1);
					days[DateToRowIndex(d), DateToColumnIndex(d)] = d;
				}

				// Flattened cell number of the month's last day; every later cell up to 41 takes
				// the next month's 1st, 2nd and so on.
				int lastIndex = DateToRowIndex(this.currentMonth.AddMonths(1).AddDays(-1)) * 7 + DateToColumnIndex(this.currentMonth.AddMonths(1).AddDays(-1));

				int j = 1;
				for (int i = lastIndex + 1; i < 42; i++)
				{
					days[i / 7, i % 7] = this.currentMonth.AddMonths(1).AddDays(j - 1);
					j++;
				}

				for (int i = 0; i < 6; i++)
				{
					for (int k = 0; k < 7; k++)
					{
						// Cells of the neighbouring months use the disabled colors but stay
						// clickable.
						bool enabled = (days[i, k].Month == this.currentMonth.Month);
						bool selected = SelectedDays.Contains(days[i, k]);

						SolidBrush foreColor;
						SolidBrush backColor;

						if (enabled)
						{
							if (selected)
							{
								foreColor = new SolidBrush(daySelectedForeColor);
								backColor = new SolidBrush(this.daySelectedBackColor);
							}
							else
							{
								foreColor = new SolidBrush(this.dayForeColor);
								backColor = new SolidBrush(this.dayBackColor);
							}
						}
						else
						{
							if (selected)
							{
								foreColor = new SolidBrush(daySelectedDisabledForeColor);
								backColor = new SolidBrush(daySelectedDisabledBackColor);
							}
							else
							{
								foreColor = new SolidBrush(this.dayDisableForeColor);
								backColor = new SolidBrush(this.dayDisableBackColor);
							}
						}

						// Rectangles one pixel smaller than the cell leave thin lines of the
						// cleared background as a grid.
						RectangleF dayRectangle = new RectangleF(itemWidth * k, itemHeight * i + textHeght, itemWidth - 1, itemHeight - 1);
						g.FillRectangle(backColor, dayRectangle);
						g.DrawString(days[i, k].Day.ToString(CultureInfo.CurrentUICulture), this.Font, foreColor, dayRectangle, stringFormat);
						foreColor.Dispose();
						backColor.Dispose();
					}
				}

				stringFormat.LineAlignment = StringAlignment.Near;
				stringFormat.Alignment = StringAlignment.Near;
				stringFormat.Dispose();
				dayNameBrush.Dispose();
			}

			// The list is rebuilt on every redraw, including each Paint.
			UpdateSelected();
		}

		/// <summary>
		/// Updates the selected items in the list box.
		/// </summary>
		void UpdateSelected()
		{
			// The list-box selection is saved before the rebuild and put back at the end, where
			// Dates.Equals matches a range with the same ends.
			object selectedItem=listBox_Selected.SelectedItem;
			listBox_Selected.DataSource = null;
			// With nothing selected the list stays empty.
			if (this.SelectedDays.Count == 0)
				return;

			List<Dates> listDates = new List<Dates>();

			// Sorting SelectedDays in place orders the runs; for days 3, 4, 5 and 9 the loop below
			// yields "3 - 5" and "9".
			this.SelectedDays.Sort();
			listDates.Add(new Dates(SelectedDays[0], SelectedDays[0], DateFormat));
			for (int i = 1; i < this.SelectedDays.Count; i++)
			{
				// A gap of more than one day closes the open run at the previous day and starts a
				// new one.
				if ((this.SelectedDays[i] - this.SelectedDays[i - 1]).TotalDays > 1)
				{
					listDates[listDates.Count-1].Second=this.SelectedDays[i - 1];

					listDates.Add(new Dates(SelectedDays[i], SelectedDays[i], DateFormat));
				}
			}
			// Closes the last run, which the loop leaves open.
			listDates[listDates.Count - 1].Second = this.SelectedDays[this.SelectedDays.Count - 1];

			listBox_Selected.DataSource = listDates;
			listBox_Selected.SelectedItem = selectedItem;
		}

		/// <summary>
		/// Relies on dayIndices having been filled by DrawMe.
		/// </summary>
		int DateToColumnIndex(DateTime date)
		{
			return this.dayIndices[date.DayOfWeek];
		}

		int DateToRowIndex(DateTime date)
		{
			return (DateToColumnIndex(new DateTime(date.Year, date.Month, 1)) + date.Day - 1) / 7;
		}

		void PanelCalendarPaint(object sender, PaintEventArgs e)
		{
			DrawMe();
		}

		/// <summary>
		/// Hooked to the panel's StyleChanged event in the designer.
		/// </summary>
		void PanelCalendarSizeChanged(object sender, EventArgs e)
		{
			DrawMe();
		}

		void ButtonNextClick(object sender, EventArgs e)
		{
			// Moving is refused when the first of the next month is past GlobalSettings.MaxDate.
			if (this.CurrentMonth.AddMonths(1) > GlobalSettings.MaxDate)
				return;

			this.CurrentMonth = this.CurrentMonth.AddMonths(1);
		}

		void ButtonPrevClick(object sender, EventArgs e)
		{
			if (this.CurrentMonth.AddMonths(-1) < GlobalSettings.MinDate)
				return;

			this.CurrentMonth = this.CurrentMonth.AddMonths(-1);
		}

		void NumericUpDownYearValueChanged(object sender, EventArgs e)
		{
			// Stops the loop when the CurrentMonth setter itself writes this box.
			if ((int)this.numericUpDown_Year.Value == this.CurrentMonth.Year)
				return;
			this.CurrentMonth = new DateTime((int)this.numericUpDown_Year.Value, this.CurrentMonth.Month, 1);
		}

		void PanelCalendarMouseUp(object sender, MouseEventArgs e)
		{
			// Clicks on the header or outside the grid are dropped before indexing days.
			int row = Convert.ToInt32(Math.Floor((e.Y - textHeght) / itemHeight));
			// A click at X 60 with 28.3-pixel columns gives column 2.
			int column = Convert.ToInt32(Math.Floor(e.X / itemWidth));

			if (row < 0 || row > 5 || column < 0 || column > 6)
				return;

			DateTime day = days[row, column];

			// Days outside the GlobalSettings range cannot be toggled.
			if (day > GlobalSettings.MaxDate || day < GlobalSettings.MinDate)
				return;

			// A click toggles the day; cells of neighbouring months are toggled too, since days
			// holds their dates.
			if (SelectedDays.Contains(day))
				SelectedDays.Remove(day);
			else
				SelectedDays.Add(day);

			DrawMe();
		}

		void MonthToolStripMenuItemClick(object sender, EventArgs e)
		{
			// Keeps the shown year and takes the month from the Tag set in the constructor.
			this.CurrentMonth = new DateTime(this.CurrentMonth.Year, (int)(((ToolStripMenuItem)sender).Tag), 1);
		}

		void LabelMonthMouseUp(object sender, MouseEventArgs e)
		{
			// The menu opens at the mouse point relative to the label, for any mouse button.
			this.contextMenuStrip1.Show(this.label_Month, e.Location);
		}

		void ListBoxSelectedKeyDown(object sender, KeyEventArgs e)
		{
			// Delete removes every day from First to Second of the chosen range; the redraw then
			// rebuilds the list.
			if (e.KeyCode == Keys.Delete && listBox_Selected.SelectedItem != null)
			{
				Dates dates = (Dates)(this.listBox_Selected.SelectedItem);
				for (DateTime day = dates.First; day <= dates.Second; day = day.AddDays(1))
					this.SelectedDays.Remove(day);

				DrawMe();
			}
		}

		void ListBoxSelectedDoubleClick(object sender, EventArgs e)
		{
			// Jumps to the month holding the start of the double-clicked range.
			if (this.listBox_Selected.SelectedItem != null)
				this.CurrentMonth = ((Dates)this.listBox_Selected.SelectedItem).First;
		}

		#region ToolTip formating

		void ToolTipHelpDraw(object sender, DrawToolTipEventArgs e)
		{
			// The owner-drawn tooltip is painted by TamForm using this control's font.
			TamForm.TooltipDraw(sender as ToolTip, e, this.Font);
		}

		void ToolTipHelpPopup(object sender, PopupEventArgs e)
		{
			TamForm.TooltipPopup(sender as ToolTip, e, this.Font);
		}
		#endregion
	}
}
