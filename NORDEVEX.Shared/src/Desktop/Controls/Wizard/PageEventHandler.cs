/*
 * Signature for wizard page events that pass a PageEventArgs.
 */
namespace NORDEVEX.Shared.Desktop.Controls.Wizard
{
    public delegate void PageEventHandler(object sender, PageEventArgs e);
}
