namespace NORDEVEX.Shared.Report
{
  using System.Linq;

  using CrystalDecisions.CrystalReports.Engine;

  public static class Utils
  {
    /// <summary>
    /// checks if report has Subreport by key.
    /// </summary>
    /// <param name="collection">
    /// Subreport collection.
    /// </param>
    /// <param name="key">
    /// Subreport key.
    /// </param>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    public static bool ContainsKey(Subreports collection, string key)
    {
      if (collection == null || collection.Count == 0)
      {
        return false;
      }

      // True only when the collection indexer returns one of the subreports in the collection for
      // this key; an empty or null collection gives false without touching the indexer.
      return collection.Cast<ReportDocument>().Any(item => collection[key] == item);
    }

    public static ReportObject Suppress(
      this ReportDefinition rep, string objectName, bool suppress = true)
    {
      // Only the first object with this exact, case-sensitive name is changed; a missing name is
      // ignored and returns null.
      var repObj = rep.ReportObjects.OfType<ReportObject>().FirstOrDefault(r => r.Name == objectName);
      if (repObj != null)
      {
        repObj.ObjectFormat.EnableSuppress = suppress;
      }

      return repObj;
    }

    public static void Suppress(this ReportDefinition rep, bool suppress = true, params string[] objectNames)
    {
      // Names not found in the layout are skipped silently, so a misspelt name hides nothing.
      foreach (var name in objectNames)
      {
        rep.Suppress(name, suppress);
      }
    }
  }
}
