namespace NORDEVEX.Shared.Report
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Globalization;
  using System.IO;

  using NORDEVEX.Shared.Extensions;
  using NORDEVEX.Shared.Interfaces;
  using NORDEVEX.Shared.Reports;

  using CrystalDecisions.CrystalReports.Engine;

  /// <summary>
  /// The report extension.
  /// </summary>
  public abstract class ReportExtension : ReportPayrollExtensionBase
  {
    /// <summary>
    /// The progress.
    /// </summary>
    private IProgress progress;

    /// <summary>
    /// The get report template.
    /// </summary>
    /// <returns>
    /// The <see cref="ReportClass"/>.
    /// </returns>
    public abstract ReportClass GetReportTemplate();

    /// <summary>
    /// The preview image.
    /// </summary>
    protected readonly List<IReportFilter> PreviewImagesList = new List<IReportFilter>();

    /// <summary>
    /// The _has custom fields.
    /// </summary>
    private bool hasCustomFields = true;

    /// <summary>
    /// Both flags default to true, so a report must opt out of custom fields or ordering.
    /// </summary>
    private bool hasOrderBy = true;

    /// <summary>
    /// Initializes a new instance of the <see cref="ReportExtension" /> class.
    /// </summary>
    /// <param name="repository">
    /// The repository.
    /// </param>
    protected ReportExtension(IDataExtensionRepository repository)
      : base(repository)
    {
    }

    /// <summary>
    /// Gets or sets a value indicating whether has custom fields.
    /// </summary>
    public bool HasCustomFields
    {
      get
      {
        return this.hasCustomFields;
      }

      set
      {
        this.hasCustomFields = value;
      }
    }

    public bool HasOrderBy
    {
      get
      {
        return this.hasOrderBy;
      }
      set
      {
        this.hasOrderBy = value;
      }
    }

    /// <summary>
    /// if true, allows the user to select the export folder in the dialog
    /// </summary>
    public bool ShouldSelectFolder { get; set; }

    /// <summary>
    /// Gets or sets ReportOptions.
    /// </summary>
    public virtual IReportFilter ReportOptions
    {
      get
      {
        return (IReportFilter)this.Options;
      }

      set
      {
        // The cast throws if the value is not an IExtendedOptions; null passes through and leaves
        // the pages untouched.
        this.Options = (IExtendedOptions)value;

        if (this.Options != null)
        {
          // Each option page is handed the new options so the dialog pages and the report share
          // one object.
          foreach (OptionPage page in this.Pages)
          {
            page.SetOptions(this.Options);
          }
        }
      }
    }

    /// <summary>
    /// Gets a value indicating whether has hours format.
    /// </summary>
    public virtual bool HasHoursFormat
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Gets a value indicating whether has device filter.
    /// </summary>
    public virtual bool HasDeviceFilter
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Gets PreviewImages.
    /// </summary>
    public List<IReportFilter> PreviewImages
    {
      get
      {
        return this.PreviewImagesList;
      }
    }

    /// <summary>
    /// Gets Collection of records for report
    /// </summary>
    /// <returns>
    /// The <see cref="ICollection{T}"/>.
    /// </returns>
    public virtual ICollection<object> GetReportData()
    {
      // Null means the report supplies no record collection; callers must check before use.
      return null;
    }

    public virtual string GetCustomizableReportTemplate()
    {
      return null;
    }

    public virtual List<DataSetInfo> GetDataSetInfos()
    {
      return new List<DataSetInfo>();
    }

    public virtual IEnumerable GetDataSetData(string dataSetName, IReportParameterGetter getter, IReportFilter report)
    {
      return new List<object>();
    }

    public virtual void SetProgress(IProgress progressProvider)
    {
      this.progress = progressProvider;
    }

    public virtual void OnDatasourceSet(ReportClass reportTemplate)
    {
    }

    public virtual void Assign(IReportFilter x, IReportFilter y)
    {
    }

    /// <summary>
    /// Returning true by default treats any two filters as equal until a report compares its own
    /// fields.
    /// </summary>
    public virtual bool AreEqual(IReportFilter x, IReportFilter y)
    {
      return true;
    }

    public virtual void SaveContent(string pathToFolder)
    {
    }

    public virtual string GetFileName()
    {
      return string.Empty;
    }

    public virtual string GetFileNameWithDate()
    {
      string baseName = this.GetFileName();

      // No base name means no export file, so no timestamp is added.
      if (string.IsNullOrEmpty(baseName))
      {
        return string.Empty;
      }

      // The timestamp sits between the name and the extension, with dots instead of colons so it
      // is a valid file name. For example "Payroll.pdf" becomes "Payroll 2024-03-05 14.07.09.pdf".
      // The invariant culture keeps the digits and separators fixed whatever the user's locale,
      // but the time is local.
      return string.Format(
        CultureInfo.InvariantCulture, 
        "{0} {1:yyyy-MM-dd HH.mm.ss}{2}", 
        Path.GetFileNameWithoutExtension(baseName), 
        DateTime.Now, 
        Path.GetExtension(baseName));
    }

    public virtual byte[] GetFileContent()
    {
      return null;
    }

    /// <summary>
    /// The is available.
    /// </summary>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    public override bool IsAvailable()
    {
      return true;
    }

    /// <summary>
    /// Get Html web page 
    /// </summary>
    /// <param name="name">
    /// File name 
    /// </param>
    /// <returns>
    /// Content of partial web page 
    /// </returns>
    public override string GetWebPage(string name)
    {
      return string.Empty;
    }

    protected void SetPrgressMaxValue(int max)
    {
      if (this.progress != null)
      {
        // Switches the progress display on before the bound is set; without a provider the calls
        // do nothing.
        this.progress.IsProgress = true;
        this.progress.Maximum = max;
      }
    }

    protected void PerformStep()
    {
      if (this.progress != null)
      {
        this.progress.PerformStep();
      }
    }
  }
}
