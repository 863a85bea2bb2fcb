/*
 * Checks the report-extension base class through a small Plugin subclass, along with the report
 * Utils helpers and the cached visitors report. Plugin returns a fixed file name and three rows,
 * setting the progress maximum to 3 and stepping once per row, so the Progress stub can count the
 * steps. Options and Filter are empty types used to test which option objects the plugin accepts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
using NORDEVEX.Shared.Extensions;
using NORDEVEX.Shared.Interfaces;
using NORDEVEX.Shared.Report;
using NORDEVEX.Shared.Report.VisitorManagement;
using NORDEVEX.Shared.Reports;
using Xunit;

namespace NORDEVEX.Tests
{
    public class ReportTests
    {
        private class Options : IExtendedOptions, IReportFilter
        {
        }

        private class Filter : IReportFilter
        {
        }

        /// <summary>
        /// Records what the plugin reports: IsProgress and Maximum as they are set, and one step
        /// per PerformStep.
        /// </summary>
        private class Progress : IProgress
        {
            public bool IsProgress { get; set; }

            public int Maximum { get; set; }

            public int Steps { get; private set; }

            public void PerformStep() => this.Steps++;
        }

        private class Plugin : ReportExtensionExt
        {
            public Plugin() : base(null)
            {
            }

            public string FileName { get; set; }

            public override int ReportId => 7;

            public override ReportClass GetReportTemplate() => new ReportClass();

            public override string GetFileName() => this.FileName;

            public override ICollection<object> GetReportData()
            {
                this.SetPrgressMaxValue(3);
                var rows = new List<object>();
                for (var i = 0; i < 3; i++)
                {
                    rows.Add(i);
                    this.PerformStep();
                }

                return rows;
            }
        }

        [Fact]
        public void ReportOptionsAreHandedToEveryOptionPage()
        {
            var plugin = new Plugin();
            plugin.Pages.Add(new OptionPage());
            plugin.Pages.Add(new OptionPage());
            var options = new Options();
            // Setting ReportOptions passes the same object to every page already added.
            plugin.ReportOptions = options;
            Assert.All(plugin.Pages, p => Assert.Same(options, p.Options));
            Assert.Same(options, plugin.ReportOptions);

            // Null clears the plugin's Options but leaves the pages holding the earlier object.
            plugin.ReportOptions = null;
            Assert.Null(plugin.Options);
            Assert.All(plugin.Pages, p => Assert.Same(options, p.Options));
            // Filter is only an IReportFilter, so the setter's cast to the extended options type
            // fails.
            Assert.Throws<InvalidCastException>(() => plugin.ReportOptions = new Filter());
        }

        [Fact]
        public void ExportFileNameCarriesTheDateBeforeTheExtension()
        {
            var plugin = new Plugin { FileName = "Payroll.pdf" };
            var before = DateTime.Now;
            var name = plugin.GetFileNameWithDate();
            // The stamp sits between the name and the extension: 'Payroll ' is 8 characters and
            // 'yyyy-MM-dd HH.mm.ss' is 19, hence Substring(8, 19).
            Assert.Matches(@"^Payroll \d{4}-\d\d-\d\d \d\d\.\d\d\.\d\d\.pdf$", name);
            var stamp = DateTime.ParseExact(name.Substring(8, 19), "yyyy-MM-dd HH.mm.ss", CultureInfo.InvariantCulture);
            // The stamp drops fractions of a second, so the lower bound allows one second before
            // the call.
            Assert.InRange(stamp, before.AddSeconds(-1), DateTime.Now);

            plugin.FileName = "";
            // An empty file name gives an empty result, with no stamp.
            Assert.Equal("", plugin.GetFileNameWithDate());
        }

        [Fact]
        public void ReportDataStepsTheProgress()
        {
            var plugin = new Plugin();
            // Without a progress object the rows are still produced.
            Assert.Equal(3, plugin.GetReportData().Count);
            var progress = new Progress();
            plugin.SetProgress(progress);
            plugin.GetReportData();
            Assert.True(progress.IsProgress);
            Assert.Equal(3, progress.Maximum);
            Assert.Equal(3, progress.Steps);
        }

        [Fact]
        public void UtilsFindSubreportsAndSuppressNamedObjects()
        {
            var template = new ReportClass();
            // ContainsKey matches subreports by name and gives false for a null collection.
            Assert.False(Utils.ContainsKey(template.Subreports, "Totals"));
            template.Subreports.Add(new ReportDocument { Name = "Totals" });
            template.Subreports.Add(new ReportDocument { Name = "Notes" });
            Assert.True(Utils.ContainsKey(template.Subreports, "Notes"));
            Assert.False(Utils.ContainsKey(null, "Notes"));

            var definition = template.ReportDefinition;
            foreach (var name in new[] { "Logo", "Title", "Footer" })
            {
                definition.ReportObjects.Add(new ReportObject(name));
            }

            // Suppress by name returns the object, or null when no object has that name.
            Assert.Equal("Title", definition.Suppress("Title").Name);
            Assert.Null(definition.Suppress("Nothing"));
            definition.Suppress(true, "Logo", "Footer", "Nothing");
            // The multi-name form skips unknown names, and passing false turns suppression off
            // again, which leaves Logo and Title.
            definition.Suppress("Footer", false);
            var suppressed = definition.ReportObjects.Cast<ReportObject>().Where(o => o.ObjectFormat.EnableSuppress).Select(o => o.Name);
            Assert.Equal(new[] { "Logo", "Title" }, suppressed);
        }

        [Fact]
        public void CachedRepVisitorsCreatesItsReportOnItsSite()
        {
            var cached = new CachedRepVisitors();
            new Container().Add(cached, "visitors");
            var first = cached.CreateReport();
            Assert.IsType<RepVisitors>(first);
            Assert.Same(cached.Site, first.Site);
            // Each CreateReport returns a new RepVisitors placed on the cached component's site.
            Assert.NotSame(first, cached.CreateReport());
            Assert.Null(cached.GetCustomizedCacheKey(new RequestContext()));
            cached.CacheTimeOut = TimeSpan.FromMinutes(1);
            cached.IsCacheable = false;
            // The timeout and cacheable setters leave what the getters return unchanged.
            Assert.Equal(CachedReportConstants.DEFAULT_TIMEOUT, cached.CacheTimeOut);
            Assert.True(cached.IsCacheable);
        }
    }
}
