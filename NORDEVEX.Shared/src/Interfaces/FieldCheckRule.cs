using System;
using System.Windows.Forms;

namespace NORDEVEX.Shared.Interfaces
{
    /// <summary>
    /// A validation rule of a form: when Condition holds for Control, Message is shown.
    /// </summary>
    public class FieldCheckRule
    {
        public Func<Control, bool> Condition { get; set; }

        public Control Control { get; set; }

        public string Message { get; set; }
    }
}
