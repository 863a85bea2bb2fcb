using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NORDEVEX.Shared.Interfaces;

namespace NORDEVEX.Shared
{
    /// <summary>
    /// Settings of the application, filled by the program that hosts these controls and dialogs.
    /// </summary>
    public static class GlobalSettings
    {
        /// <summary>
        /// Translations of user-interface texts (English text to translated text); texts without
        /// an entry are shown unchanged.
        /// </summary>
        public static readonly Dictionary<string, string> Translations = new Dictionary<string, string>();

        /// <summary>
        /// Earliest and latest dates the date controls offer.
        /// </summary>
        public static DateTime MinDate = new DateTime(1900, 1, 1);

        public static DateTime MaxDate = new DateTime(2099, 12, 31);

        /// <summary>
        /// The host's loaded setup; null while none is loaded (forms then skip localisation, scaling
        /// and help).
        /// </summary>
        public static object Setup;

        public static readonly UserSettings Settings = new UserSettings();

        /// <summary>
        /// Modules the host program has enabled (none until it adds them).
        /// </summary>
        public static readonly ModuleSet Modules = new ModuleSet();

        /// <summary>
        /// Main window of the application; forms are centred on it.
        /// </summary>
        public static Form MainForm;

        public static string HelpFileName = "help.chm";

        /// <summary>
        /// Gives the current user-interface language; null until the host sets it.
        /// </summary>
        public static Func<En_UILanguage> GetCurrentLanguage;

        /// <summary>
        /// Gives the pay policies of the application (for example read from the server); LoadPolicies
        /// calls it.
        /// </summary>
        public static Func<IEnumerable<IPolicyContainer>> PolicySource;

        private static Dictionary<int, IPolicyContainer> policies;

        public static string TrStr(string text)
        {
            string translated;
            return text != null && Translations.TryGetValue(text, out translated) ? translated : text;
        }

        /// <summary>
        /// Translates the captions of a control and its children (not the contents of input
        /// controls) and their tooltips.
        /// </summary>
        public static void TranslateMe(Control control, ToolTip toolTip)
        {
            var controls = Forms.TamForm.GetControls<Control>(control);
            controls.Insert(0, control);
            foreach (Control c in controls)
            {
                if (!(c is TextBoxBase || c is ListControl || c is UpDownBase || c is DateTimePicker))
                {
                    c.Text = TrStr(c.Text);
                }

                string tip = toolTip == null ? null : toolTip.GetToolTip(c);
                if (!string.IsNullOrEmpty(tip))
                {
                    toolTip.SetToolTip(c, TrStr(tip));
                }
            }
        }

        public static void TranslateContextMenu(ContextMenuStrip menu)
        {
            TranslateItems(menu.Items);
        }

        /// <summary>
        /// Makes the main window redraw itself and its MDI children after a child changed size.
        /// </summary>
        public static void ChildSizeChanged()
        {
            if (MainForm != null)
            {
                MainForm.Invalidate(true);
                MainForm.Update();
            }
        }

        public static string GetStartupPath(string fileName)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
        }

        public static List<EnumVisualizer<T>> ToEnumVisual<T>()
            where T : struct, Enum
        {
            return Enum.GetValues(typeof(T)).Cast<T>().Select(v => new EnumVisualizer<T>(v)).ToList();
        }

        /// <summary>
        /// Pay policies by id, as PolicySource gives them; reload asks PolicySource again instead of
        /// using the policies read before.
        /// </summary>
        public static Dictionary<int, IPolicyContainer> LoadPolicies(bool reload)
        {
            if (reload || policies == null)
            {
                var source = PolicySource == null ? null : PolicySource();
                policies = (source ?? Enumerable.Empty<IPolicyContainer>()).ToDictionary(p => p.id);
            }

            return policies;
        }

        /// <summary>
        /// Gives the pay period that lies <paramref name="back"/> periods before the one holding today.
        /// start comes in as the policy's pay start date (the anchor of the periods) and goes out as
        /// the first day of the period; end is its last day. payPeriod is an <see cref="En_PayPeriod"/>:
        /// weekly and biweekly periods run 7 or 14 days from the anchor; monthly ones start each month
        /// on the anchor's day; semimonthly ones start each month on the anchor's day and
        /// semimonthlyDays days later (anchor day 1 and 15 days: the 1st-15th and the 16th-end).
        /// </summary>
        public static void GetCurrentPayPeriod(ref DateTime start, out DateTime end, int payPeriod, int back, int semimonthlyDays)
        {
            DateTime today = DateTime.Today;
            DateTime anchor = start.Date;
            switch ((En_PayPeriod)payPeriod)
            {
                case En_PayPeriod.Weekly:
                case En_PayPeriod.Biweekly:
                    int length = payPeriod == (int)En_PayPeriod.Weekly ? 7 : 14;
                    int current = (int)Math.Floor((today - anchor).TotalDays / length);
                    start = anchor.AddDays((current - back) * length);
                    end = start.AddDays(length - 1);
                    break;

                case En_PayPeriod.Semimonthly:
                case En_PayPeriod.Monthly:
                    // Months are counted from year 0; the month holding today's period comes first.
                    int month = (today.Year * 12) + today.Month - 1;
                    if (MonthStart(month, anchor.Day) > today)
                    {
                        month--;
                    }

                    if (payPeriod == (int)En_PayPeriod.Monthly)
                    {
                        start = MonthStart(month - back, anchor.Day);
                        end = MonthStart(month - back + 1, anchor.Day).AddDays(-1);
                        break;
                    }

                    int half = (month * 2) + (today >= MonthStart(month, anchor.Day).AddDays(semimonthlyDays) ? 1 : 0) - back;
                    DateTime first = MonthStart(half >> 1, anchor.Day);
                    start = (half & 1) == 0 ? first : first.AddDays(semimonthlyDays);
                    end = (half & 1) == 0 ? first.AddDays(semimonthlyDays - 1) : MonthStart((half >> 1) + 1, anchor.Day).AddDays(-1);
                    break;

                default:
                    throw new ArgumentOutOfRangeException("payPeriod", payPeriod, "Unknown pay period.");
            }
        }

        /// <summary>
        /// The given day of a month counted from year 0, or the month's last day when it is shorter.
        /// </summary>
        private static DateTime MonthStart(int month, int day)
        {
            int year = month / 12, m = (month % 12) + 1;
            return new DateTime(year, m, Math.Min(day, DateTime.DaysInMonth(year, m)));
        }

        private static void TranslateItems(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                item.Text = TrStr(item.Text);
                item.ToolTipText = TrStr(item.ToolTipText);
                var dropDown = item as ToolStripDropDownItem;
                if (dropDown != null)
                {
                    TranslateItems(dropDown.DropDownItems);
                }
            }
        }

        /// <summary>
        /// User settings that forms read.
        /// </summary>
        public class UserSettings
        {
            public bool IsRightToLeft { get; set; }

            public double Opacity { get; set; } = 1;

            /// <summary>
            /// Show the miscellaneous string of a schedule instead of its paid/non-paid form.
            /// </summary>
            public bool ShowMisc { get; set; }
        }

        /// <summary>
        /// The set of modules that are available.
        /// </summary>
        public class ModuleSet : HashSet<En_SecurityOwner>
        {
            public bool IsAvailable(En_SecurityOwner module)
            {
                return this.Contains(module);
            }
        }
    }

}
