using System.Drawing.Design;

namespace NORDEVEX.Shared.Controls
{
    /// <summary>
    /// The method that will handle the <see cref="Collapsible.Expanded"/> event of a <see cref="Collapsible"/>.
    /// </summary>
    public delegate void ExpandedEventHandler(object sender, ExpandedEventArgs e);
}
