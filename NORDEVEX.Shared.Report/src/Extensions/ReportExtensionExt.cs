namespace NORDEVEX.Shared.Extensions
{
  using System.Collections.Generic;

  /// <summary>
  /// Abstract report extension
  /// </summary>
  public abstract class ReportExtensionExt : Report.ReportExtension
  {
    /// <summary>
    /// Gets Id of Report
    /// </summary>
    public abstract int ReportId { get; }

    /// <summary>
    /// List of Contains web partial pages
    /// </summary>
    protected readonly List<string> WebPartialPages = new List<string>();

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="repository">Data Extension Repository</param>
    protected ReportExtensionExt(IDataExtensionRepository repository)
      : base(repository)
    {
    }

    /// <summary>
    /// Gets partial pages
    /// </summary>
    /// <returns>List collection of pages</returns>
    public virtual IEnumerable<string> GetWebPartialPages()
    {
      // The live list is returned, not a copy, so callers can see later additions and can cast
      // back to modify it; subclasses fill it during construction.
      return this.WebPartialPages;
    }
  }
}
