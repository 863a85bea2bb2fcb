namespace NORDEVEX.Shared.Reports
{
  /// <summary>
  /// A page of the report options dialog; it edits the options it is handed.
  /// </summary>
  public class OptionPage
  {
    /// <summary>
    /// Gets the options the page edits.
    /// </summary>
    public IExtendedOptions Options { get; private set; }

    public virtual void SetOptions(IExtendedOptions options)
    {
      this.Options = options;
    }
  }
}
