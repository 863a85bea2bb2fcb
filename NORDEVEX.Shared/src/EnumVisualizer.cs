using System.Text.RegularExpressions;

namespace NORDEVEX.Shared
{
    /// <summary>
    /// Wraps an enum value for lists and combo boxes; shows its name split into words and translated.
    /// </summary>
    public class EnumVisualizer<T>
        where T : struct
    {
        public EnumVisualizer(T value)
        {
            this.Value = value;
        }

        public T Value { get; private set; }

        public override string ToString()
        {
            // "LastWeek" shows as "Last Week".
            return GlobalSettings.TrStr(Regex.Replace(this.Value.ToString(), "(?<=[a-z])(?=[A-Z])", " "));
        }
    }
}
