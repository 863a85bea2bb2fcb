using System.Windows.Forms;

namespace NORDEVEX.Shared
{
    /// <summary>
    /// Message texts and boxes shown to the user; texts are translated when shown.
    /// </summary>
    public static class Messages
    {
        public const string StartEndCompare = "The start date must not be later than the end date.";

        public const string PolicyNotSelected = "Select a pay policy.";

        public static void Warning(string message)
        {
            MessageBox.Show(GlobalSettings.TrStr(message), GlobalSettings.TrStr("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
