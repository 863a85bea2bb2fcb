// Stand-in for the Crystal Reports .NET library (CrystalDecisions.*): no NuGet package serves it.
// Only the members NORDEVEX.Shared.Report calls. Report documents live in memory: they keep the
// subreports and report objects they are given and their suppress flags; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : Component
    {
        public ReportDocument()
        {
            this.Subreports = new Subreports();
            this.ReportDefinition = new ReportDefinition();
        }

        // The subreport name by which the parent's Subreports finds this document.
        public string Name { get; set; }

        public Subreports Subreports { get; }

        public ReportDefinition ReportDefinition { get; }
    }

    public class ReportClass : ReportDocument
    {
    }

    public class Subreports : IEnumerable
    {
        private readonly List<ReportDocument> items = new List<ReportDocument>();

        public int Count => this.items.Count;

        // The subreport of that name, or null when the report has none of that name.
        public ReportDocument this[string name] => this.items.Find(r => r.Name == name);

        public void Add(ReportDocument subreport) => this.items.Add(subreport);

        public IEnumerator GetEnumerator() => this.items.GetEnumerator();
    }

    public class ReportDefinition
    {
        public ReportObjects ReportObjects { get; } = new ReportObjects();
    }

    public class ReportObjects : IEnumerable
    {
        private readonly List<ReportObject> items = new List<ReportObject>();

        public void Add(ReportObject reportObject) => this.items.Add(reportObject);

        public IEnumerator GetEnumerator() => this.items.GetEnumerator();
    }

    public class ReportObject
    {
        public ReportObject(string name)
        {
            this.Name = name;
        }

        public string Name { get; }

        public ObjectFormat ObjectFormat { get; } = new ObjectFormat();
    }

    public class ObjectFormat
    {
        public bool EnableSuppress { get; set; }
    }
}

namespace CrystalDecisions.Shared
{
    public class ExportOptions
    {
    }

    public class RequestContext
    {
    }
}

namespace CrystalDecisions.ReportSource
{
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;

    public interface ICachedReport
    {
        bool IsCacheable { get; set; }

        bool ShareDBLogonInfo { get; set; }

        TimeSpan CacheTimeOut { get; set; }

        ReportDocument CreateReport();

        string GetCustomizedCacheKey(RequestContext request);
    }

    public static class CachedReportConstants
    {
        public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromHours(6);
    }
}
