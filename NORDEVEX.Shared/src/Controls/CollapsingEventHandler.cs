using System.Drawing.Design;

namespace NORDEVEX.Shared.Controls
{
    /// <summary>
    /// Represents the method that will handle the <see cref="Collapsible.Collapsing"/> event.
    /// </summary>
    public delegate void CollapsingEventHandler(object sender, CollapsingEventArgs e);
}
