// Part 003: the report host's part: a small report plug-in on ReportExtension over the Crystal Reports stand-in.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using NORDEVEX.Shared.Extensions;
using NORDEVEX.Shared.Interfaces;
using NORDEVEX.Shared.Report;
using NORDEVEX.Shared.Report.VisitorManagement;
using NORDEVEX.Shared.Reports;

namespace Example
{
    /// <summary>
    /// Builds an in-memory hours report and prints what the ReportExtension base hands back: option
    /// pages, filtered data, file name, template subreports, suppressed objects and a cached
    /// report. Everything is printed, and the method always returns 0.
    /// </summary>
    internal static class ReportExample
    {
        public static int Run(string[] args)
        {
            var repository = new HoursRepository();
            // Two of the three rows are in Sales. With the default department, the data comes back
            // as "Ann 7.5h" and "Cid 6.25h", with the hours formatted in the current culture.
            repository.Hours.AddRange(new[] { ("Ann", "Sales", 7.5), ("Bob", "Stock", 8.0), ("Cid", "Sales", 6.25) });
            var report = new HoursReport(repository);
            report.Pages.Add(new OptionPage());
            report.Pages.Add(new OptionPage());
            var options = new HoursOptions { Department = args.Length > 0 ? args[0] : "Sales" };
            report.ReportOptions = options;
            // This is a reference comparison. It counts how many of the two pages hold the very
            // options object just assigned.
            Console.WriteLine($"option pages holding the options: {report.Pages.Count(p => p.Options == options)} of {report.Pages.Count}");

            var progress = new ConsoleProgress();
            // The progress is set before GetReportData, which sets the maximum and steps once per
            // row.
            report.SetProgress(progress);
            var data = report.GetReportData();
            Console.WriteLine($"records for {options.Department}: {string.Join(", ", data)}");
            Console.WriteLine("export file: " + report.GetFileNameWithDate());

            var template = report.GetReportTemplate();
            // The template adds only Totals and Signatures, so "Missing" is expected to print
            // False.
            foreach (var name in new[] { "Totals", "Signatures", "Missing" })
            {
                Console.WriteLine($"subreport {name}: {Utils.ContainsKey(template.Subreports, name)}");
            }

            template.ReportDefinition.Suppress("Logo");
            // This prints the suppress flag of each of Logo, Title and HoursField after Logo alone
            // was suppressed.
            foreach (ReportObject o in template.ReportDefinition.ReportObjects)
            {
                Console.WriteLine($"object {o.Name}: suppressed {o.ObjectFormat.EnableSuppress}");
            }

            var container = new Container();
            var cached = new CachedRepVisitors();
            // System.ComponentModel.Container.Add sites the component under the given name, so the
            // cached visitors component gets the site name "visitors".
            container.Add(cached, "visitors");
            var created = cached.CreateReport();
            Console.WriteLine($"cached report: {created.GetType().Name} on site {created.Site?.Name}, cacheable {cached.IsCacheable}, " +
                              $"timeout {cached.CacheTimeOut}, custom key {cached.GetCustomizedCacheKey(new RequestContext()) ?? "none"}");
            return 0;
        }

        /// <summary>
        /// Keeps the rows as in-memory tuples; GetReportData reads them through a cast.
        /// </summary>
        private class HoursRepository : IDataExtensionRepository
        {
            public List<(string Name, string Department, double Hours)> Hours { get; } = new List<(string, string, double)>();
        }

        private class HoursOptions : IExtendedOptions, IReportFilter
        {
            public string Department { get; set; }
        }

        /// <summary>
        /// Counts the steps it is told about. The counter is pre-incremented, so the first step
        /// prints 1, and it is never reset.
        /// </summary>
        private class ConsoleProgress : IProgress
        {
            private int step;

            public bool IsProgress { get; set; }

            public int Maximum { get; set; }

            public void PerformStep() => Console.WriteLine($"progress: step {++this.step} of {this.Maximum}");
        }

        private class HoursReport : ReportExtension
        {
            public HoursReport(IDataExtensionRepository repository) : base(repository)
            {
            }

            /// <summary>
            /// Builds a new template on every call, with two named subreports and three report
            /// objects.
            /// </summary>
            public override ReportClass GetReportTemplate()
            {
                var template = new ReportClass();
                template.Subreports.Add(new ReportDocument { Name = "Totals" });
                template.Subreports.Add(new ReportDocument { Name = "Signatures" });
                foreach (var name in new[] { "Logo", "Title", "HoursField" })
                {
                    template.ReportDefinition.ReportObjects.Add(new ReportObject(name));
                }

                return template;
            }

            public override ICollection<object> GetReportData()
            {
                // These casts assume the options are HoursOptions and the repository is
                // HoursRepository; anything else throws InvalidCastException.
                var department = ((HoursOptions)this.ReportOptions).Department;
                var rows = ((HoursRepository)this.Repository).Hours;
                var result = new List<object>();
                // The maximum is the count of all rows, not just the matches, because PerformStep
                // runs for every row. With three rows the progress prints steps 1 to 3 of 3.
                this.SetPrgressMaxValue(rows.Count);
                foreach (var row in rows)
                {
                    // Uses an ordinal, case-sensitive comparison, so "sales" matches no row.
                    if (row.Department == department)
                    {
                        result.Add($"{row.Name} {row.Hours}h");
                    }

                    this.PerformStep();
                }

                return result;
            }

            public override string GetFileName() => "Hours.pdf";
        }
    }
}
