namespace NORDEVEX.Shared.Report.VisitorManagement
{
  using System.ComponentModel;
  using System.Drawing;

  using CrystalDecisions.Shared;
  using CrystalDecisions.ReportSource;

  // Defines a wrapper class to implement the ICachedReport interface. 
  [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
  public class CachedRepVisitors : Component, ICachedReport
  {
    // Satisfies the ICachedReport member.
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool IsCacheable
    {
      // Always cacheable; the setter discards assigned values so the designer cannot turn caching
      // off.
      get
      {
        return true;
      }
      set
      {
      }
    }

    // Satisfies the ICachedReport member.
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool ShareDBLogonInfo
    {
      get
      {
        // Database logon info is never shared between cached copies, and assignments are ignored.
        return false;
      }
      set
      {
      }
    }

    // Satisfies the ICachedReport member.
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual System.TimeSpan CacheTimeOut
    {
      get
      {
        // The timeout is fixed at the library default and cannot be changed through the setter.
        return CachedReportConstants.DEFAULT_TIMEOUT;
      }
      set
      {
      }
    }

    // Satisfies the ICachedReport member.
    public virtual CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport()
    {
      // Each call builds a new report document and passes on the component's site, so the report
      // sees the same design-time services.
      return new RepVisitors { Site = this.Site };
    }

    //Satisfies the ICachedReport member.
    public virtual string GetCustomizedCacheKey(RequestContext request)
    {
      // Null asks the cache to build its own key, so requests are not split by any custom value.
      return null;
    }
  }
}
