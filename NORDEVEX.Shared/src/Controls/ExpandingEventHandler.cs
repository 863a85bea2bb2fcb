using System.Drawing.Design;

namespace NORDEVEX.Shared.Controls
{
    /// <summary>
    /// Represents the method that will handle the <see cref="Collapsible.Expanding"/> event.
    /// </summary>
    public delegate void ExpandingEventHandler(object sender, ExpandingEventArgs e);
}
