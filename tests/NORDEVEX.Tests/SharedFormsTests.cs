/*
 * Exercises shared Windows Forms parts on a real message loop: the report date-range dialog and
 * the pay-period arithmetic behind it, the multiselect calendar, a filter form with delayed
 * refresh and validation, painters and image helpers, the wizard and a mirrored tab control. Tests
 * show the forms, then drive them by setting private controls found through reflection by field
 * name and by pumping messages so timers and handlers run. Several tests change GlobalSettings and
 * reset them afterwards, and the WinForms collection keeps these tests from running in parallel
 * with each other.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NORDEVEX.API.Definitions.Policies;
using NORDEVEX.Shared;
using NORDEVEX.Shared.Controls;
using NORDEVEX.Shared.Desktop;
using NORDEVEX.Shared.Desktop.Controls;
using NORDEVEX.Shared.Desktop.Graphics;
using NORDEVEX.Shared.Desktop.WPF;
using NORDEVEX.Shared.Forms;
using NORDEVEX.Shared.Interfaces;
using NORDEVEX.Shared.Wizard;
using Xunit;

namespace NORDEVEX.Tests
{
    /// <summary>
    /// Windows Forms tests share one collection: they must not run in parallel with each other.
    /// </summary>
    [CollectionDefinition("WinForms", DisableParallelization = true)]
    public class WinFormsCollection
    {
    }

    [Collection("WinForms")]
    public class SharedFormsTests
    {
        /// <summary>
        /// Every expected date is relative to this value, so the assertions hold on whichever day
        /// the tests run.
        /// </summary>
        private static readonly DateTime Today = DateTime.Today;

        [Fact]
        public void FormReportDateRangeGivesPayPeriodRestoresChoiceAndRefusesStartAfterEnd()
        {
            // Two policies, weekly from 10 days ago and monthly from the start of 2020; the dialog
            // reads them through PolicySource.
            GlobalSettings.PolicySource = () => new[]
            {
                new Policy { Id = 1, Name = "Weekly", PayPeriod = (int)En_PayPeriod.Weekly, PayStartDate = Today.AddDays(-10) },
                new Policy { Id = 2, Name = "Monthly", PayPeriod = (int)En_PayPeriod.Monthly, PayStartDate = new DateTime(2020, 1, 1) },
            };
            // The saved choice: the pay period of policy 1, one period back.
            var saved = new ReportDate { Period = En_ReportPeriods.PayPeriod, PayPeriodPolicyId = 1, PayPeriodBack = 1 };
            using (var form = new FormReportDateRange(saved))
            {
                form.Show();
                // Lets the form finish loading and apply the saved choice before it is read.
                Pump(50);
                Assert.Equal(En_ReportPeriods.PayPeriod, ((EnumVisualizer<En_ReportPeriods>)Field<ComboBox>(form, "comboBox_DateRange").SelectedItem).Value);
                Assert.Equal(1, ((IPolicyContainer)Field<ComboBox>(form, "comboBox_AtPayPeriodPolicy").SelectedItem).id);
                Assert.True(Field<GroupBox>(form, "groupBox_AtPayPeriodSel").Visible);
                // Weekly from 10 days ago: the current period began 3 days ago, one back began 10 days ago.
                Assert.Equal(Today.AddDays(-10).ToShortDateString(), Field<Label>(form, "label_PayDateStart").Text);
                Assert.Equal(Today.AddDays(-4).ToShortDateString(), Field<Label>(form, "label_PayDateEnd").Text);
                Assert.Equal(1, Field<TableLayoutPanel>(form, "tableLayoutPanel2").GetColumn(Field<Label>(form, "label_PayDateStart")));
                Assert.Equal(Today.AddDays(-10), form.ReportDate.SelectionStart);
                Assert.Equal(Today.AddDays(-4), form.ReportDate.SelectionEnd);

                Field<ComboBox>(form, "comboBox_AtPayPeriodPolicy").SelectedIndex = 1;
                // Switching to the monthly policy and the current period moves the range to this
                // calendar month, and the saved object takes the new policy id at once.
                Field<NumericUpDown>(form, "numericUpDown_AtPayPeriodBack").Value = 0;
                var month = new DateTime(Today.Year, Today.Month, 1);
                Assert.Equal(month, form.ReportDate.SelectionStart);
                Assert.Equal(month.AddMonths(1).AddDays(-1), form.ReportDate.SelectionEnd);
                Assert.Equal(2, saved.PayPeriodPolicyId);

                var range = Field<ComboBox>(form, "comboBox_DateRange");
                range.SelectedItem = ((List<EnumVisualizer<En_ReportPeriods>>)range.DataSource).Single(p => p.Value == En_ReportPeriods.Custom);
                Field<DateTimePicker>(form, "dateTimePicker_Start").Value = Today;
                Field<DateTimePicker>(form, "dateTimePicker_End").Value = Today.AddDays(-1);
                // Start after end: OK shows one message box and leaves the dialog open.
                Assert.Equal(1, CountMessageBoxes(() => Field<Button>(form, "button_Ok").PerformClick()));
                Assert.Equal(DialogResult.None, form.DialogResult);

                // Moving the end past the start lets OK close with DialogResult.OK and the new end
                // date.
                Field<DateTimePicker>(form, "dateTimePicker_End").Value = Today.AddDays(2);
                Assert.Equal(0, CountMessageBoxes(() => Field<Button>(form, "button_Ok").PerformClick()));
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(Today.AddDays(2), form.ReportDate.SelectionEnd);
            }

            GlobalSettings.PolicySource = null;
        }

        [Fact]
        public void FormReportDateRangeWithoutPoliciesGivesCustomRange()
        {
            // A saved custom range starting three days ago; OK keeps that start and leaves the
            // saved policy id at 4.
            var saved = new ReportDate { Period = En_ReportPeriods.Custom, PayPeriodPolicyId = 4, CustomDateStart = Today.AddDays(-3) };
            using (var form = new FormReportDateRange(saved))
            {
                form.Show();
                Pump(50);
                Field<Button>(form, "button_Ok").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(Today.AddDays(-3), form.ReportDate.SelectionStart);
                Assert.Equal(4, saved.PayPeriodPolicyId);
            }
        }

        [Fact]
        public void GetCurrentPayPeriodStepsBackEachKindOfPeriod()
        {
            // Weekly periods anchored 3 days ahead run from anchor − 7 = −4 to +2; two periods
            // back shifts both ends by 14 days, giving −18 to −12.
            Assert.Equal(Tuple.Create(Today.AddDays(-4), Today.AddDays(2)), PayPeriod(En_PayPeriod.Weekly, Today.AddDays(3), 0));
            Assert.Equal(Tuple.Create(Today.AddDays(-18), Today.AddDays(-12)), PayPeriod(En_PayPeriod.Weekly, Today.AddDays(3), 2));
            // Biweekly periods anchored 20 days ago: the current one runs from −20 + 14 = −6 to
            // +7, and one back runs from −20 to −7.
            Assert.Equal(Tuple.Create(Today.AddDays(-6), Today.AddDays(7)), PayPeriod(En_PayPeriod.Biweekly, Today.AddDays(-20), 0));
            Assert.Equal(Tuple.Create(Today.AddDays(-20), Today.AddDays(-7)), PayPeriod(En_PayPeriod.Biweekly, Today.AddDays(-20), 1));

            var month = new DateTime(Today.Year, Today.Month, 1);
            // With a first-of-month anchor, two back is the whole month two before this one.
            Assert.Equal(Tuple.Create(month.AddMonths(-2), month.AddMonths(-1).AddDays(-1)), PayPeriod(En_PayPeriod.Monthly, new DateTime(2001, 5, 1), 2));

            // Semimonthly from the 1st with 15 days: the 1st-15th and the 16th-end of each month.
            var firstHalf = Tuple.Create(month, month.AddDays(14));
            var secondHalf = Tuple.Create(month.AddDays(15), month.AddMonths(1).AddDays(-1));
            var lastSecondHalf = Tuple.Create(month.AddMonths(-1).AddDays(15), month.AddDays(-1));
            bool inFirst = Today.Day <= 15;
            // Which half is current depends on today's day of the month, so inFirst picks each
            // expectation; stepping back alternates halves and crosses into last month.
            Assert.Equal(inFirst ? firstHalf : secondHalf, PayPeriod(En_PayPeriod.Semimonthly, new DateTime(2010, 3, 1), 0, 15));
            Assert.Equal(inFirst ? lastSecondHalf : firstHalf, PayPeriod(En_PayPeriod.Semimonthly, new DateTime(2010, 3, 1), 1, 15));
            Assert.Equal(inFirst ? Tuple.Create(month.AddMonths(-1), month.AddMonths(-1).AddDays(14)) : lastSecondHalf, PayPeriod(En_PayPeriod.Semimonthly, new DateTime(2010, 3, 1), 2, 15));

            // An unknown period kind throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => PayPeriod((En_PayPeriod)7, Today, 0));
        }

        [Fact]
        public void MultiselectCalendarListsRangesAndKeepsWithinMinAndMaxDate()
        {
            using (var form = new Form())
            {
                // %d formats each day as its number alone, which is what the list entries show.
                var calendar = new MultiselectCalendar { DateFormat = "%d" };
                form.Controls.Add(calendar);
                form.Show();
                // The month label shows the invariant-culture month name and starts at the current
                // month.
                Assert.Equal(System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(Today.Month), Field<Label>(calendar, "label_Month").Text);

                var month = new DateTime(2024, 5, 1);
                // Days 9, 3, 5 and 4 are given unsorted; the list sorts them and joins runs of
                // consecutive days, giving '3 - 5' and '9'.
                calendar.SelectedDays = new List<DateTime> { month.AddDays(8), month.AddDays(2), month.AddDays(4), month.AddDays(3) };
                calendar.CurrentMonth = month;
                var list = Field<ListBox>(calendar, "listBox_Selected");
                Assert.Equal(new[] { "3 - 5", "9" }, list.Items.Cast<object>().Select(i => i.ToString()));

                calendar.CurrentMonth = month.AddMonths(2);
                calendar.SelectNthItem(1);
                // Selecting a list item moves the calendar back to that entry's month, May.
                Assert.Equal(month, calendar.CurrentMonth);

                var max = GlobalSettings.MaxDate;
                try
                {
                    GlobalSettings.MaxDate = month.AddDays(19);
                    Click(calendar, month.AddDays(19));
                    // With the max date at 20 May, clicking 20 May selects it and clicking 21 May
                    // is ignored.
                    Click(calendar, month.AddDays(20));
                    Assert.Contains(month.AddDays(19), calendar.SelectedDays);
                    Assert.DoesNotContain(month.AddDays(20), calendar.SelectedDays);
                    // Clicking a day already selected, 3 May, deselects it, so the first run
                    // shrinks to '4 - 5'.
                    Click(calendar, month.AddDays(2));
                    Assert.Equal(new[] { "4 - 5", "9", "20" }, list.Items.Cast<object>().Select(i => i.ToString()));

                    // The next-month button does not move past the month that holds the max date.
                    Invoke(calendar, "ButtonNextClick");
                    Assert.Equal(month, calendar.CurrentMonth);
                }
                finally
                {
                    GlobalSettings.MaxDate = max;
                }
            }
        }

        [Fact]
        public void TamFormRefusesEmptyFieldAndDebouncesFilterChanges()
        {
            GlobalSettings.Setup = new object();
            try
            {
                using (var form = new FilterForm())
                {
                    form.Show();
                    Pump(600);
                    // One refresh comes 400 ms after the filter is captured.
                    Assert.Equal(1, form.FilterChanges);
                    // Four quick edits: no refresh after 200 ms, then exactly one after the delay,
                    // so the edits collapse into a single refresh.
                    form.Number.Value = 3;
                    form.Number.Value = 4;
                    form.NameBox.Text = "abc";
                    form.Choice.SelectedIndex = 1;
                    Pump(200);
                    Assert.Equal(1, form.FilterChanges);
                    Pump(500);
                    Assert.Equal(2, form.FilterChanges);
                    // Checking an item in the checked combo box also counts as a filter change.
                    form.Checks.SetItemChecked(0, true);
                    Pump(600);
                    Assert.Equal(3, form.FilterChanges);

                    form.NameBox.Text = string.Empty;
                    // The rule flags an empty name: Check shows its message and returns false.
                    Assert.Equal(1, CountMessageBoxes(() => Assert.False(form.Check())));
                    form.NameBox.Text = "x";
                    Assert.Equal(0, CountMessageBoxes(() => Assert.True(form.Check())));
                }
            }
            finally
            {
                GlobalSettings.Setup = null;
            }
        }

        [Fact]
        public void SchedulePainterPaintsScheduleIntoBitmap()
        {
            // The department module is present only while the painter is built, yet the department
            // row below is still painted after the list is cleared.
            GlobalSettings.Modules.Add(En_SecurityOwner.Department);
            var painter = new SchedulePainter();
            GlobalSettings.Modules.Clear();
            var schedule = new Schedule { Work = true, ShiftString = "DAY", DepartmentCode = "D1", JobCode = "J1", WorkStr = "8:00", TotalStr = "8:00", Date = Today };
            using (var bmp = new Bitmap(150, 100))
            using (var g = System.Drawing.Graphics.FromImage(bmp))
            using (var font = new Font(FontFamily.GenericSansSerif, 9))
            {
                g.Clear(Color.White);
                painter.PaintSchedule(schedule, new PaintEventArgs(g, new Rectangle(0, 0, 150, 100)), 100, 150, 0, 0, font, true, true);
                // Rows of 20 px: date, shift (red when worked), department (purple), job (not shown), total.
                Assert.True(Count(bmp, 20, 40, c => c.R > 200 && c.G < 80 && c.B < 80) > 10);
                Assert.True(Count(bmp, 40, 60, c => c.R > 90 && c.G < 60 && c.B > 90) > 5);
                Assert.Equal(0, Count(bmp, 60, 80, c => c.ToArgb() != Color.White.ToArgb()));
                Assert.True(Count(bmp, 80, 100, c => c.B > 100 && c.R < 100) > 5);

                g.Clear(Color.White);
                painter.PaintSimpleSchedule(new Schedule { JobCode = "JOB" }, new PaintEventArgs(g, new Rectangle(0, 0, 150, 100)), 100, 150, 0, 0, font, false);
                // The simple painter draws the job code in a green tone.
                Assert.True(Count(bmp, 0, 100, c => c.G > 90 && c.R < 60 && c.B < 60) > 5);
            }
        }

        [Fact]
        public void WizardSwitchesPagesAndFollowsRemoval()
        {
            using (var form = new Form())
            {
                var wizard = new NORDEVEX.Shared.Wizard.Wizard { Dock = DockStyle.Fill };
                form.Controls.Add(wizard);
                form.Show();
                var pages = new[] { new WizardPage(), new WizardPage(), new WizardPage() };
                wizard.Pages.AddRange(pages);
                // Adding pages moves to the last one added, index 2.
                Assert.Equal(2, wizard.PageIndex);
                wizard.PageIndex = 0;
                Assert.Equal(new[] { true, false, false }, pages.Select(p => p.Visible));

                wizard.PageIndex = 2;
                wizard.Pages.Remove(pages[2]);
                // Removing the current, last page moves back one.
                Assert.Equal(1, wizard.PageIndex);
                Assert.Equal(new[] { false, true, false }, pages.Select(p => p.Visible));
                wizard.Pages.Remove(pages[1]);
                Assert.Equal(0, wizard.PageIndex);
                Assert.True(pages[0].Visible);
                wizard.Pages.Remove(pages[0]);
                // With no pages left the index is -1 and no page is visible.
                Assert.Equal(-1, wizard.PageIndex);
                Assert.DoesNotContain(true, pages.Select(p => p.Visible));

                // Removing a page before the current one keeps the current page.
                wizard.Pages.AddRange(pages);
                wizard.Pages.Remove(pages[0]);
                // After adding the pages again the index is 2; removing the first page shifts the
                // others down, so the same page is now at index 1.
                Assert.Equal(1, wizard.PageIndex);
                Assert.True(pages[2].Visible);
            }
        }

        [Fact]
        public void MyTabControlDrawsTextOnMirroredTab()
        {
            using (var form = new Form { ClientSize = new Size(400, 100) })
            using (var bmp = new Bitmap(400, 100))
            using (var g = System.Drawing.Graphics.FromImage(bmp))
            {
                // Mirrored right-to-left layout with one tab in wide black letters on white, so
                // its text gives plenty of dark pixels.
                var tabs = new MyTabControl { Size = new Size(400, 100), RightToLeft = RightToLeft.Yes, RightToLeftLayout = true };
                tabs.TabPages.Add(new TabPage("WWWW") { ForeColor = Color.Black, BackColor = Color.White });
                form.Controls.Add(tabs);
                try
                {
                    form.Show();
                }
                catch (DllNotFoundException)
                {
                    // The theme call is Windows-only; the handle is made all the same.
                }

                g.Clear(Color.White);
                // OnPaint is called directly with the bitmap's graphics so the drawing can be
                // inspected.
                Invoke(tabs, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, 400, 100)));
                // The tab at the left edge is mirrored to the right edge, and its text with it.
                Func<Color, bool> dark = c => c.R < 80 && c.G < 80 && c.B < 80;
                using (Bitmap left = bmp.Clone(new Rectangle(0, 0, 200, 100), bmp.PixelFormat), right = bmp.Clone(new Rectangle(200, 0, 200, 100), bmp.PixelFormat))
                {
                    Assert.Equal(0, Count(left, 0, 100, dark));
                    Assert.True(Count(right, 0, 100, dark) > 10);
                }
            }
        }

        [Fact]
        public void HslFilterShiftsHueOf32BppImage()
        {
            using (var bmp = new Bitmap(4, 3, PixelFormat.Format32bppArgb))
            {
                bmp.SetResolution(96, 96);
                using (var g = System.Drawing.Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Red);
                }

                // A hue shift of 120 turns pure red into pure green in a new bitmap, and the
                // source stays red.
                var result = (Bitmap)new HslFilter { Hue = 120 }.ExecuteFilter(bmp);
                Assert.Equal(Color.FromArgb(255, 0, 255, 0), result.GetPixel(3, 2));
                Assert.Equal(Color.FromArgb(255, 255, 0, 0), bmp.GetPixel(3, 2));
                // A shift of −120 turns red into blue.
                result = (Bitmap)new HslFilter { Hue = -120 }.ExecuteFilter(bmp);
                Assert.Equal(Color.FromArgb(255, 0, 0, 255), result.GetPixel(0, 0));
            }
        }

        [Fact]
        public void ImageHelperShrinksToLongerSideOnly()
        {
            using (var wide = new Bitmap(1200, 800))
            using (var tall = new Bitmap(800, 1200))
            using (var small = new Bitmap(100, 50))
            {
                // The longer side is cut to 360 and the other side scaled by the same factor:
                // 1200×800 × 0.3 = 360×240.
                Assert.Equal(new Size(360, 240), ImageHelper.ResizeImage(360, wide, ImageFormat.Png).Size);
                Assert.Equal(new Size(240, 360), ImageHelper.ResizeImage(360, tall, ImageFormat.Jpeg).Size);
                // An image already within 360 keeps its size and is not enlarged.
                Assert.Equal(new Size(100, 50), ImageHelper.ResizeImage(360, small, ImageFormat.Png).Size);
            }
        }

        [Fact]
        public void MaxLengthBehaviourShowsRemainingCharacters()
        {
            GlobalSettings.Translations["Comment"] = "Kommentar";
            try
            {
                var label = new Label();
                var box = new TextBox { MaxLength = 50 };
                var behaviour = new MaxLengthBehaviour(label, box, "Comment");
                behaviour.SetText();
                // The label shows the translated caption with the count of characters left.
                Assert.Equal("Kommentar (50)", label.Text);
                box.Text = "thirteen char";
                // 13 of 50 characters leave 37, and the label updates on the text change without
                // another SetText.
                Assert.Equal("Kommentar (37)", label.Text);
            }
            finally
            {
                GlobalSettings.Translations.Remove("Comment");
            }
        }

        /// <summary>
        /// Wraps the ref/out form of GetCurrentPayPeriod: the anchor goes in as start and comes
        /// back as the period start, with the end beside it.
        /// </summary>
        private static Tuple<DateTime, DateTime> PayPeriod(En_PayPeriod kind, DateTime anchor, int back, int semimonthlyDays = 15)
        {
            DateTime start = anchor, end;
            GlobalSettings.GetCurrentPayPeriod(ref start, out end, (int)kind, back, semimonthlyDays);
            return Tuple.Create(start, end);
        }

        /// <summary>
        /// Runs the message loop for the given time so timers, loads and handlers run on this
        /// thread between assertions.
        /// </summary>
        private static void Pump(int milliseconds)
        {
            var until = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs the action while a timer closes every message box it opens; gives how many were closed.
        /// </summary>
        private static int CountMessageBoxes(Action action)
        {
            int closed = 0;
            // A Forms timer ticks inside any message loop on this thread, including the modal loop
            // of an open message box, so it can close the box while the action is blocked in it.
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // Message boxes are matched by type name; ToList copies the list first because
                    // closing a box changes OpenForms.
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                    {
                        box.Close();
                        closed++;
                    }
                };
                timer.Start();
                action();
                // A short pump after the action lets a last tick catch a box opened near its end.
                Pump(150);
            }

            return closed;
        }

        private static T Field<T>(object target, string name)
        {
            // Walks up the base types because GetField with NonPublic does not find private fields
            // declared on a base class.
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null)
                {
                    return (T)field.GetValue(target);
                }
            }

            throw new MissingFieldException(name);
        }

        private static void Invoke(object target, string method, params object[] args)
        {
            // With no arguments, the method is called as an event handler with a null sender and
            // EventArgs.Empty.
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args.Length == 0 ? new object[] { null, EventArgs.Empty } : args);
        }

        /// <summary>
        /// Clicks the calendar cell that shows the day (the day must be in the grid of the current month).
        /// </summary>
        private static void Click(MultiselectCalendar calendar, DateTime day)
        {
            var days = Field<DateTime[,]>(calendar, "days");
            // The grid starts below the header height held in textHeght.
            float width = Field<float>(calendar, "itemWidth"), height = Field<float>(calendar, "itemHeight"), top = Field<float>(calendar, "textHeght");
            // The grid is six rows of seven days.
            for (int row = 0; row < 6; row++)
            {
                for (int col = 0; col < 7; col++)
                {
                    if (days[row, col] == day)
                    {
                        // Aims at the centre of the cell, x = (col + 0.5) × width and y = top +
                        // (row + 0.5) × height, as a left-button mouse-up.
                        var at = new MouseEventArgs(MouseButtons.Left, 1, (int)((col + 0.5) * width), (int)(top + ((row + 0.5) * height)), 0);
                        Invoke(calendar, "PanelCalendarMouseUp", null, at);
                        return;
                    }
                }
            }

            throw new ArgumentException("day not in grid");
        }

        private static int Count(Bitmap bmp, int top, int bottom, Func<Color, bool> match)
        {
            int n = 0;
            // Counts matching pixels in rows top to bottom − 1 across the full width.
            for (int y = top; y < bottom; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    n += match(bmp.GetPixel(x, y)) ? 1 : 0;
                }
            }

            return n;
        }

        /// <summary>
        /// Plain property bag that the painter reads a schedule from.
        /// </summary>
        private class Schedule : IEmployeeScheduleContainer
        {
            public bool Checked { get; set; }

            public bool Work { get; set; }

            public string WorkStr { get; set; }

            public DateTime Date { get; set; }

            public bool IsTemplate { get; set; }

            public string MiscStr { get; set; }

            public string ShiftString { get; set; }

            public string DepartmentCode { get; set; }

            public string JobCode { get; set; }

            public string TotalStr { get; set; }
        }

        /// <summary>
        /// Small TamForm whose controls sit in the group box handed over as FilterGroupBox; one
        /// validation rule requires a name, and FilterChanged is overridden to count refreshes.
        /// </summary>
        private class FilterForm : TamForm
        {
            public readonly NumericUpDown Number = new NumericUpDown();
            public readonly TextBox NameBox = new TextBox();
            public readonly ComboBox Choice = new ComboBox();
            public readonly CheckedComboBox Checks = new CheckedComboBox();

            public FilterForm()
            {
                var box = new GroupBox { Dock = DockStyle.Fill };
                Choice.Items.AddRange(new object[] { "a", "b" });
                Checks.Items.AddRange(new object[] { "x", "y" });
                box.Controls.AddRange(new Control[] { Number, NameBox, Choice, Checks });
                Controls.Add(box);
                FilterGroupBox = box;
                ValidationRules.Add(new FieldCheckRule { Condition = c => c.Text.Length == 0, Control = NameBox, Message = "Enter a name." });
            }

            public int FilterChanges { get; private set; }

            public bool Check()
            {
                // Exposes the protected rule check, which returns false and shows the rule's
                // message when a rule matches.
                return CheckValidationRules();
            }

            protected override void FilterChanged(object sender, EventArgs e)
            {
                FilterChanges++;
            }
        }
    }
}
