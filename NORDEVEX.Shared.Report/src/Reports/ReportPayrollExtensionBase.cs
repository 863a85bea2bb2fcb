namespace NORDEVEX.Shared.Reports
{
  using System.Collections.Generic;

  using NORDEVEX.Shared.Extensions;

  /// <summary>
  /// Base of every report plug-in: its repository, its options and the option pages that edit them.
  /// </summary>
  public abstract class ReportPayrollExtensionBase
  {
    /// <summary>
    /// The option pages of the report dialog.
    /// </summary>
    private readonly List<OptionPage> pages = new List<OptionPage>();

    protected ReportPayrollExtensionBase(IDataExtensionRepository repository)
    {
      this.Repository = repository;
    }

    /// <summary>
    /// Gets the repository the report reads its data from.
    /// </summary>
    protected IDataExtensionRepository Repository { get; }

    /// <summary>
    /// Gets or sets the report options.
    /// </summary>
    public IExtendedOptions Options { get; set; }

    /// <summary>
    /// Gets the option pages of the report.
    /// </summary>
    public List<OptionPage> Pages
    {
      get
      {
        return this.pages;
      }
    }

    public abstract bool IsAvailable();

    public abstract string GetWebPage(string name);
  }
}
