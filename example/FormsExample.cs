// Part 002: the host program's part for the shared Windows Forms controls. Registers the server's pay
// policies (NordevexApiClient.GetPolicies) in GlobalSettings, opens a window derived from TamForm with a
// MultiselectCalendar, a two-page Wizard, a panel painted by SchedulePainter and a button that opens
// FormReportDateRange; when the window closes it prints the selected days and the chosen report dates.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NORDEVEX.API;
using NORDEVEX.Shared;
using NORDEVEX.Shared.Controls;
using NORDEVEX.Shared.Desktop;
using NORDEVEX.Shared.Forms;
using NORDEVEX.Shared.Interfaces;
using NORDEVEX.Shared.Wizard;

namespace Example
{
    /// <summary>
    /// Runs the forms part. It logs in first, because PolicySource calls the client each time
    /// policies load, and the window then shows data that depends on those policies.
    /// </summary>
    internal static class FormsExample
    {
        public static int Run(string[] args)
        {
            // Expects host, port, user and password in that order, as the forms usage line in
            // Program lists. ushort.Parse throws for a port above 65535 or one that is not a
            // number.
            var client = new NordevexApiClient(args[0], ushort.Parse(args[1]));
            client.Login(args[2], args[3]);
            // A lambda, so the client is asked for policies only when they load, not at this line.
            // It must be set before LoadPolicies is called below.
            GlobalSettings.PolicySource = () => client.GetPolicies(null);
            GlobalSettings.Setup = new object();
            foreach (var p in GlobalSettings.LoadPolicies(true).Values)
                Console.WriteLine($"policy {p.id}: {p}, {(En_PayPeriod)p.PayPeriod} from {p.PayStartDate:yyyy-MM-dd}");

            // The host's saved report choice: the first policy's previous pay period.
            var saved = Dependencies.CreateReportDate();
            saved.Period = En_ReportPeriods.PayPeriod;
            // Enumerable.First throws InvalidOperationException when no policy is loaded, so the
            // server must return at least one policy.
            saved.PayPeriodPolicyId = GlobalSettings.LoadPolicies(false).Keys.First();
            saved.PayPeriodBack = 1;

            var window = new ExampleWindow(saved);
            // Application.Run blocks until the window closes, so the lines after it read the
            // window's final state.
            Application.Run(window);
            Console.WriteLine("selected days: " + string.Join(" | ", window.Calendar.SelectedDays.Select(d => d.ToString("yyyy-MM-dd"))));
            // Chosen stays null unless the report dialog was closed with OK at least once.
            Console.WriteLine(window.Chosen == null ? "report dates: none chosen"
                : $"report dates: {window.Chosen.Period} {window.Chosen.SelectionStart:yyyy-MM-dd} - {window.Chosen.SelectionEnd:yyyy-MM-dd}");
            return 0;
        }

        private class ExampleWindow : TamForm
        {
            /// <summary>
            /// Public so Run can read the selected days after the window has closed.
            /// </summary>
            public readonly MultiselectCalendar Calendar = new MultiselectCalendar { Location = new Point(10, 10), Size = new Size(340, 180), DateFormat = "yyyy-MM-dd" };
            private readonly IReportDate saved;
            private readonly Label chosenLabel = new Label { Location = new Point(370, 170), Size = new Size(360, 20) };
            private readonly SchedulePainter painter = new SchedulePainter();
            /// <summary>
            /// Dates are taken from DateTime.Today when the window is built: yesterday, today and
            /// tomorrow.
            /// </summary>
            private readonly DaySchedule[] schedules =
            {
                new DaySchedule(DateTime.Today.AddDays(-1), true, "07-15", "8:00"),
                new DaySchedule(DateTime.Today, true, "08-16", "8:00"),
                new DaySchedule(DateTime.Today.AddDays(1), false, "OFF", "0:00"),
            };

            public ExampleWindow(IReportDate saved)
            {
                this.saved = saved;
                Text = "Forms example";
                ClientSize = new Size(740, 370);

                var wizard = new NORDEVEX.Shared.Wizard.Wizard { Location = new Point(10, 200), Size = new Size(340, 150) };
                var first = new WizardPage { BackColor = Color.FromArgb(230, 238, 248) };
                var second = new WizardPage { BackColor = Color.FromArgb(238, 248, 230) };
                var next = new Button { Text = "Next >", Location = new Point(240, 110) };
                var back = new Button { Text = "< Back", Location = new Point(10, 110) };
                // Each page holds the button that leads to the other page: Next sits on page 0 and
                // Back on page 1.
                next.Click += (s, e) => wizard.PageIndex = 1;
                back.Click += (s, e) => wizard.PageIndex = 0;
                first.Controls.Add(new Label { Text = "Step 1: pick days in the calendar.", AutoSize = true, Location = new Point(10, 10) });
                first.Controls.Add(next);
                second.Controls.Add(new Label { Text = "Step 2: choose the report dates.", AutoSize = true, Location = new Point(10, 10) });
                second.Controls.Add(back);
                wizard.Pages.AddRange(new[] { first, second });
                // Set after AddRange, so index 0 refers to the first page.
                wizard.PageIndex = 0;

                var schedulePanel = new Panel { Location = new Point(370, 10), Size = new Size(360, 100), BackColor = Color.White };
                schedulePanel.Paint += (s, e) =>
                {
                    // The x offset i * 120 places the three schedules at 0, 120 and 240, which
                    // fills the 360-pixel-wide panel.
                    for (int i = 0; i < schedules.Length; i++)
                        painter.PaintSchedule(schedules[i], e, 100, 120, i * 120, 0, Font, true, true);
                };

                var reportButton = new Button { Text = "Report dates...", Location = new Point(370, 130), Size = new Size(120, 30) };
                reportButton.Click += (s, e) =>
                {
                    // Windows Forms does not dispose a form shown with ShowDialog when it closes,
                    // so the using block disposes it.
                    using (var dialog = new FormReportDateRange(this.saved))
                    {
                        // Only OK changes Chosen and the label; Cancel keeps the earlier choice.
                        if (dialog.ShowDialog(this) == DialogResult.OK)
                        {
                            Chosen = dialog.ReportDate;
                            chosenLabel.Text = $"{Chosen.Period}: {Chosen.SelectionStart:d} - {Chosen.SelectionEnd:d}";
                        }
                    }
                };
                var closeButton = new Button { Text = "Close", Location = new Point(640, 330) };
                closeButton.Click += (s, e) => Close();

                Controls.AddRange(new Control[] { Calendar, wizard, schedulePanel, reportButton, chosenLabel, closeButton });
            }

            /// <summary>
            /// Only the OK path of the report dialog sets this.
            /// </summary>
            public IReportDate Chosen { get; private set; }
        }

        /// <summary>
        /// One day's schedule for the painter. The department and job codes are fixed, and a day is
        /// never a template.
        /// </summary>
        private class DaySchedule : IEmployeeScheduleContainer
        {
            public DaySchedule(DateTime date, bool work, string shift, string total)
            {
                Date = date;
                Work = work;
                // Checked follows Work, so work days are checked and the day off is not.
                Checked = work;
                ShiftString = shift;
                WorkStr = work ? "work" : "off";
                TotalStr = total;
            }

            public bool Checked { get; }
            public bool Work { get; }
            public string WorkStr { get; }
            public DateTime Date { get; }
            public bool IsTemplate => false;
            public string MiscStr => null;
            public string ShiftString { get; }
            public string DepartmentCode => "PRD";
            public string JobCode => "ASM";
            public string TotalStr { get; }
        }
    }
}
