namespace NORDEVEX.Shared
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;

    using NORDEVEX.Shared.Interfaces;

    /// <summary>
    /// Represents object that knows how to paint schedules in marking panels
    /// </summary>
    public class SchedulePainter
    {
        /// <summary>
        /// Default brush used for drawing common parts of schedules
        /// </summary>
        public static readonly SolidBrush DefBrush = new SolidBrush(Color.FromArgb(55, 60, 150));

        /// <summary>
        /// string format for elipsises
        /// </summary>
        private readonly StringFormat format =
              (StringFormat)StringFormat.GenericTypographic.Clone();

        /// <summary>
        /// Brush that is used for drawing current schedule
        /// </summary>
        private SolidBrush brush = DefBrush;

        /// <summary>
        /// Initializes a new instance of the <see cref="SchedulePainter"/> class.
        /// </summary>
        public SchedulePainter()
        {
            this.Formatter = new ScheduleFormatter();
            this.ShowDepartment = GlobalSettings.Modules.IsAvailable(En_SecurityOwner.Department);
            this.ShowJob = GlobalSettings.Modules.IsAvailable(En_SecurityOwner.Task);
            this.IsRightToLeft = GlobalSettings.GetCurrentLanguage != null && (GlobalSettings.GetCurrentLanguage() == En_UILanguage.Arabic);
            this.ShowMisc = GlobalSettings.Settings.ShowMisc;

            // Toggles LineLimit off the typographic default, so a line that only partly fits its
            // row is still drawn and trimmed with an ellipsis instead of being dropped.
            format.FormatFlags ^= StringFormatFlags.LineLimit;

            DrawDay = true;
            DrawHistory = true;
        }

        /// <summary>
        /// Gets or sets brush used for drawing current schedule
        /// </summary>
        public SolidBrush Brush 
        {
            get { return brush; }
            set { brush = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether show department code
        /// </summary>
        public bool ShowDepartment { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether show job code
        /// </summary>
        public bool ShowJob { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether RTL language used
        /// </summary>
        public bool IsRightToLeft { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether show miscellaneous string instead 
        /// of paid/non-paid representation
        /// </summary>
        public bool ShowMisc { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether draw day in control
        /// </summary>
        public bool DrawDay { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether draw history (arrow) glyph in control
        /// </summary>
        public bool DrawHistory { get; set; }

        /// <summary>
        /// Gets or sets object that do all conversion from schedule to string
        /// </summary>
        public ScheduleFormatter Formatter { get; set; }

        /// <summary>
        /// Draws schedule in marking panel using specified height, 
        /// width, coordinates and font. Handles RTL.
        /// </summary>
        /// <param name="schedule">Schedule to paint</param>
        /// <param name="e">GDI event</param>
        /// <param name="height">Height of control</param>
        /// <param name="width">Width of control</param>
        /// <param name="left">X of control</param>
        /// <param name="top">Y of control</param>
        /// <param name="font">Font to draw schedule</param>
        /// <param name="enabled">Is control enabled</param>
        /// <param name="drawCheck">Draw or ont checkboxes for working/anomaly days</param>
        public void PaintSchedule(IEmployeeScheduleContainer schedule, PaintEventArgs e, int height, int width, int left, int top, Font font, bool enabled, bool drawCheck)
        {
            if (schedule == null)
            {
                return;
            }

            // should have at least space for one line at bottom
            float size = (float)height / (ShowMisc ? 6 : 5);

            // The checkbox sits in the date row, so it is only drawn when the date is drawn too.
            if (DrawDay && drawCheck)
            {
                // draw checkbox for working day
                if (IsRightToLeft)
                {
                    // In RTL the glyph is measured so it can be right-aligned one pixel inside the
                    // cell's right edge.
                    Size boxSize = CheckBoxRenderer.GetGlyphSize(e.Graphics, CheckBoxState.UncheckedNormal);
                    CheckBoxRenderer.DrawCheckBox(
                        e.Graphics,
                        new Point(left + width - boxSize.Width - 1, top + 1),
                        schedule.Checked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
                }
                else 
                {
                    CheckBoxRenderer.DrawCheckBox(
                        e.Graphics,
                        new Point(left + 1, top + 1),
                        schedule.Checked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
                }
            }

            if (DrawHistory)
            {
                // A new Bitmap is built from the history image on every paint and released after
                // drawing.
                Bitmap bmp = new Bitmap(Images.history);
                e.Graphics.DrawImage(bmp, new Point(left + 16, top - 2));
                bmp.Dispose();
            }

            // The shared StringFormat is reset here because each paint call leaves it with other
            // alignments.
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            format.Trimming = StringTrimming.EllipsisCharacter;

            if (IsRightToLeft)
            {
                // The RTL flag follows IsRightToLeft on every call, so the shared format drops it
                // once IsRightToLeft is cleared.
                format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            }
            else
            {
                format.FormatFlags &= ~StringFormatFlags.DirectionRightToLeft;
            }

            // draw shift
            var str = Formatter.GetShiftString(schedule);
            if (!string.IsNullOrEmpty(str))
            {
                // The font size shrinks as the text grows, and from 13 characters down it stays
                // fixed. For example a 100 px cell gives 100 / 13 * 1.3 = 10 for short codes,
                // while a 26-character string gets 100 / 26 * 1.3 = 5.
                Font shiftFont = new Font(font.FontFamily, width / (float)Math.Max(str.Length, 13) * 1.3f);
                e.Graphics.DrawString(
                    str,
                    shiftFont,
                    enabled ? (schedule.Work ? Brushes.Red : Brushes.Gray) : Brushes.Gray,
                    new RectangleF(left, top + size, width, size),
                    format);
                shiftFont.Dispose();
            }

            // draw department
            if (ShowDepartment)
            {
                str = Formatter.GetDepString(schedule);
                if (!string.IsNullOrEmpty(str))
                {
                    e.Graphics.DrawString(
                    str,
                    font,
                    enabled ? Brushes.Purple : Brushes.Gray,
                    new RectangleF(left, top + size * 2, width, size),
                    format);
                }
            }

            // draw job
            if (ShowJob)
            {
                str = Formatter.GetJobString(schedule);
                if (!string.IsNullOrEmpty(str))
                {
                    e.Graphics.DrawString(
                    str,
                    font,
                    enabled ? Brushes.Green : Brushes.Gray,
                    new RectangleF(left, top + size * 3, width, size),
                    format);
                }
            }

            // draw total
            format.Alignment = StringAlignment.Near;
            // WorkStr is left-aligned with a 4 px inset and struck through when the day is not a
            // working day. The total shares the same row, right-aligned.
            Font workFont = schedule.Work ? font : new Font(font, FontStyle.Strikeout);
            e.Graphics.DrawString(
                    schedule.WorkStr,
                    workFont,
                    enabled ? brush : Brushes.Gray,
                    new RectangleF(left + 4, top + size * 4, width - 4, size),
                    format);
            if (workFont != font) workFont.Dispose();
            // Far alignment places the total at the right end of the row, 4 px in from the edge.
            format.Alignment = StringAlignment.Far;
            e.Graphics.DrawString(
                  Formatter.GetTotalString(schedule),
                  font,
                  enabled ? brush : Brushes.Gray,
                  new RectangleF(left, top + size * 4, width - 4, size),
                  format);

            // draw date
            if (DrawDay)
            {
                // The date is pinned to the top of its row so it lines up with the checkbox glyph.
                format.LineAlignment = StringAlignment.Near;
                // Narrow cells that also show a checkbox get a 10% smaller date font to leave room
                // for the glyph.
                float fontSize = (drawCheck && width <= 90) ? font.Size * 0.9f : font.Size;
                // Today's date is bold and template days are italic, and both styles can combine.
                FontStyle fs = schedule.Date == DateTime.Now.Date ? FontStyle.Bold : FontStyle.Regular;
                fs |= schedule.IsTemplate ? FontStyle.Italic : FontStyle.Regular;
                Font dayFont = new Font(font.FontFamily, fontSize, fs);
                // The month abbreviation is taken in the invariant culture and then passed through
                // translation, so the lookup key is the same whatever the current culture.
                e.Graphics.DrawString(
                    string.Format(
                        "{0} {1}",
                        GlobalSettings.TrStr(schedule.Date.ToString("MMM", System.Globalization.CultureInfo.InvariantCulture)),
                        schedule.Date.Day),
                    dayFont,
                    enabled ? brush : Brushes.Gray,
                    new RectangleF(left, top, width - 4, size),
                    format);
                dayFont.Dispose();
            }
            
            // Restores the defaults that the date and total steps changed, ready for the misc row
            // and later calls.
            format.Alignment = StringAlignment.Near;
            format.LineAlignment = StringAlignment.Center;

            // draw misc
            if (ShowMisc)
            {
                str = schedule.MiscStr;
                if (!string.IsNullOrEmpty(str))
                {
                    // NoWrap replaces every flag for this string only, RTL included, and the saved
                    // flags are put back afterwards.
                    StringFormatFlags flags = format.FormatFlags;
                    format.FormatFlags = StringFormatFlags.NoWrap;
                    e.Graphics.DrawString(
                        str,
                        font,
                        enabled ? brush : Brushes.Gray,
                        new RectangleF(left, top + size * 5, width, size),
                        format);
                    format.FormatFlags = flags;
                }
            }
        }

        /// <summary>
        /// Draws simple schedule in marking panel using specified height, 
        /// width, coordinates and font. Handles RTL. Work on a half 
        /// of control only.
        /// </summary>
        /// <param name="schedule">Schedule to paint</param>
        /// <param name="e">GDI event</param>
        /// <param name="height">Height of control</param>
        /// <param name="width">Width of control</param>
        /// <param name="left">X of control</param>
        /// <param name="top">Y of control</param>
        /// <param name="font">Font to draw schedule</param>
        /// <param name="drawCheck">Unused</param>
        public void PaintSimpleSchedule(IEmployeeScheduleContainer schedule, PaintEventArgs e, int height, int width, int left, int top, Font font, bool drawCheck)
        {
            if (schedule == null)
            {
                return;
            }

            var shiftStr = Formatter.GetShiftString(schedule);
            // The cell is split in two halves: shift on top, job below.
            float size = height / 2f;
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            format.Trimming = StringTrimming.EllipsisCharacter;

            if (IsRightToLeft)
            {
                format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            }
            else
            {
                format.FormatFlags &= ~StringFormatFlags.DirectionRightToLeft;
            }

            // A null job string becomes empty, so the DrawString calls below always get a string.
            var jobStr = Formatter.GetJobString(schedule) ?? string.Empty;

            // With no shift the job text takes the whole cell height instead of only the lower
            // half.
            if (!string.IsNullOrEmpty(shiftStr))
            {
                Font shiftFont = new Font(font, FontStyle.Underline);
                e.Graphics.DrawString(
                    shiftStr,
                    shiftFont,
                    schedule.Work ? DefBrush : Brushes.Gray,
                    new RectangleF(left, top, width, size),
                    format);
                shiftFont.Dispose();
                e.Graphics.DrawString(
                    jobStr,
                    font,
                    Brushes.Green,
                    new RectangleF(left, top + size, width, size),
                    format);
            }
            else
            {
                e.Graphics.DrawString(
                    jobStr,
                    font,
                    Brushes.Green,
                    new RectangleF(left, top, width, height),
                    format);
            }
        }

        /// <summary>
        /// Wraps schedule fields into string
        /// </summary>
        public class ScheduleFormatter
        {
            /// <summary>
            /// Gets string that contains trimmed shift codes
            /// </summary>
            /// <param name="schedule">schedule source</param>
            /// <returns>string with shifts</returns>
            public virtual string GetShiftString(IEmployeeScheduleContainer schedule)
            {
                return schedule.ShiftString;
            }

            /// <summary>
            /// Gets department name
            /// </summary>
            /// <param name="schedule">schedule source</param>
            /// <returns>string with department code</returns>
            public virtual string GetDepString(IEmployeeScheduleContainer schedule)
            {
                if (!string.IsNullOrEmpty(schedule.DepartmentCode))
                {
                    return schedule.DepartmentCode;
                }

                // Null and empty department codes both come back as an empty string, never null.
                return string.Empty;
            }

            /// <summary>
            /// Gets job name
            /// </summary>
            /// <param name="schedule">schedule source</param>
            /// <returns>string with job code</returns>
            public virtual string GetJobString(IEmployeeScheduleContainer schedule)
            {
                if (!string.IsNullOrEmpty(schedule.JobCode))
                {
                    return schedule.JobCode;
                }

                // Null and empty job codes both come back as an empty string, never null.
                return string.Empty;
            }

            /// <summary>
            /// Gets properly formatted string of total duration
            /// </summary>
            /// <param name="schedule">schedule source</param>
            /// <returns>string with total duration</returns>
            public virtual string GetTotalString(IEmployeeScheduleContainer schedule)
            {
                return schedule.TotalStr;
            }
        }
    }
}
