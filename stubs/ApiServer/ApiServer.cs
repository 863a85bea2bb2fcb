// Stand-in for the time-and-attendance server that NORDEVEX.API's NordevexApiClient talks to:
// http://127.0.0.1:<port>/JsonApi/{Controller}/{Method}, JSON bodies, controller names case-insensitive.
// It keeps what it is sent in memory and derives the computed answers plainly from that, without pay
// rules (no rounding, automatic lunch breaks or overtime). Categories, groups, policies, shift groups,
// devices and settings come from ApiData.json beside it. A punch's time is its OriginalDate.
// Usage: ApiServer.exe <port> <user> <password>
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServerStub
{
    public class ApiServer : IDisposable
    {
        const string CookieName = "JsonApiSession";
        static readonly object None = new object();
        readonly HttpListener listener = new HttpListener();
        readonly string user, password;
        readonly JObject data;
        readonly Dictionary<string, Func<Call, object>> routes = new Dictionary<string, Func<Call, object>>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, SortedDictionary<int, JObject>> definitions = new Dictionary<string, SortedDictionary<int, JObject>>();
        readonly Dictionary<string, List<JObject>> lists = new Dictionary<string, List<JObject>>(); // "kind/employeeId"
        readonly Dictionary<int, SortedSet<int>> badges = new Dictionary<int, SortedSet<int>>();
        readonly HashSet<string> sessions = new HashSet<string>();
        int nextId;
        bool loggedIn;

        /// <summary>When false, Login sets no session cookie (as behind a load balancer), so clients go on with Basic authorization.</summary>
        public bool SessionCookies { get; set; } = true;

        public ApiServer(int port, string user, string password)
        {
            this.user = user;
            this.password = password;
            data = JObject.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(new Uri(typeof(ApiServer).Assembly.CodeBase).LocalPath), "ApiData.json")));
            listener.Prefixes.Add($"http://127.0.0.1:{port}/JsonApi/");

            routes["TimeCard/Login"] = c =>
            {
                if (c.Q("userName") != user || (string)c.Body != password)
                    throw new UnauthorizedAccessException("Wrong user name or password");
                loggedIn = true;
                if (SessionCookies)
                {
                    var id = Guid.NewGuid().ToString("N");
                    sessions.Add(id);
                    c.Response.SetCookie(new Cookie(CookieName, id, "/JsonApi"));
                }
                return None;
            };

            // Read-only definitions from the data file
            foreach (var (route, key) in new[] { ("TimeCard/GetCategories", "Categories"), ("TimeCard/GetGroups", "Groups"),
                ("Timecard/GetPolicies", "Policies"), ("Timecard/GetShiftGroups", "ShiftGroups"), ("Timecard/GetDevices", "Devices") })
                routes[route] = c => Select(data[key].Cast<JObject>(), c.Ids);
            routes["Settings/GetSetting"] = c => (string)data["Settings"][c.Q("setting")];

            // Stored definitions: X/GetXs, X/AddX, X/UpdateX, X/DeleteX?xId
            foreach (var kind in new[] { "Employee", "Job", "Department", "Division", "Headquarters" })
            {
                var store = Definitions(kind);
                routes[kind + "/Get" + (kind == "Headquarters" ? kind : kind + "s")] = c => Select(store.Values, c.Ids);
                routes[kind + "/Add" + kind] = c => Add(store, (JObject)c.Body);
                routes[kind + "/Update" + kind] = c =>
                {
                    var id = (int)c.Body["Id"];
                    if (!store.ContainsKey(id)) throw new ArgumentException($"{kind} {id} not found");
                    store[id] = Strip((JObject)c.Body);
                    return None;
                };
                routes[kind + "/Delete" + kind] = c =>
                {
                    var id = c.Int(char.ToLowerInvariant(kind[0]) + kind.Substring(1) + "Id");
                    foreach (var key in lists.Keys.Where(k => kind == "Employee" && k.EndsWith("/" + id)).ToList())
                        lists.Remove(key);
                    return store.Remove(id) ? 1 : 0;
                };
            }

            // Employees and their statuses
            var employees = Definitions("Employee");
            routes["Employee/AddEmployee"] = c =>
            {
                var statuses = c.Body["Statuses"] as JArray;
                var id = Add(employees, (JObject)c.Body);
                foreach (JObject s in statuses ?? new JArray())
                    Put(List("status", id), s, "Date");
                return id;
            };
            routes["Employee/GetEmployee"] = c =>
            {
                var found = c.PathId != 0 ? employees.Values.FirstOrDefault(e => (int)e["Id"] == c.PathId)
                    : employees.Values.FirstOrDefault(e => (long?)e["CardNumber"] == long.Parse(c.Q("cardNumber")));
                if (found == null) return null;
                var employee = (JObject)found.DeepClone();
                employee["Statuses"] = new JArray(List("status", (int)found["Id"]).OrderBy(s => D(s, "Date")));
                return employee;
            };
            routes["Employee/GetAllEmployeesShort"] = c => employees.Values.Select(e => new JObject(
                new[] { "Id", "Name", "Code", "Active", "LastName", "MiddleName", "FullName", "Badge" }.Select(p => new JProperty(p, e[p])))).ToList();
            routes["Employee/GetEmployeeStatuses"] = c => Employees(c.Ids).Select(e =>
            {
                // The current status (the last one begun by today) and the future ones
                var all = List("status", e).OrderBy(s => D(s, "Date")).ToList();
                var current = all.FindLastIndex(s => D(s, "Date") <= DateTime.Today);
                return new JObject { ["EmployeeId"] = e, ["Statuses"] = new JArray(all.Skip(Math.Max(current, 0))) };
            }).ToList();
            routes["Employee/AddEmployeeStatus"] = c =>
            {
                var statuses = List("status", Employee((int)c.Body["EmployeeId"]));
                foreach (JObject s in c.Body["Statuses"])
                    Put(statuses, s, "Date");
                return None;
            };
            routes["Employee/UpdateEmployeeStatus"] = c =>
            {
                var statuses = List("status", Employee(c.Int("employeeId")));
                var index = statuses.FindIndex(s => Same(D(s, "Date"), c.Date("date")));
                if (index < 0) throw new ArgumentException($"Employee {c.Int("employeeId")} has no status on {c.Q("date")}");
                statuses[index] = (JObject)c.Body;
                return None;
            };
            routes["Employee/DeleteEmployeeStatus"] = c => RemoveOn(c, "status", "Date");

            // Punches, misc entries, schedules, wages
            routes["Transaction/GetTransactions"] = c => PerEmployee(c, "punch", "OriginalDate", "Transactions", "startDate", "endDate");
            routes["Transaction/AddOrUpdateTransaction"] = c => PutById(c, "punch");
            routes["Transaction/DeleteTransaction"] = c => RemoveOn(c, "punch", "OriginalDate");
            routes["MiscEntry/GetMiscTransactions"] = c => PerEmployee(c, "misc", "Date", "MiscEntries", "startDate", "endDate");
            routes["MiscEntry/AddOrUpdateMiscEntry"] = c => PutById(c, "misc");
            routes["MiscEntry/DeleteMiscEntry"] = c => RemoveOn(c, "misc", "Date");
            routes["Schedule/GetSchedules"] = c => PerEmployee(c, "schedule", "Date", "Schedules", "start", "end");
            routes["Schedule/SetSchedules"] = c =>
            {
                foreach (var employee in c.Body)
                    foreach (JObject s in employee["Schedules"])
                        Put(List("schedule", Employee((int)employee["EmployeeId"])), s, "Date");
                return None;
            };
            routes["Schedule/DeleteSchedules"] = c => Employees(c.Ids).Sum(e => List("schedule", e).RemoveAll(s => InRange(c, s, "Date", "start", "end")));
            routes["Wage/GetEmployeeWages"] = c => Employees(c.Ids).Select(e =>
                new JObject { ["EmployeeId"] = e, ["Wages"] = new JArray(List("wage", e).OrderBy(w => D(w, "StartDate"))) }).ToList();
            routes["Wage/AddOrUpdateWage"] = c => { Put(List("wage", Employee(c.Int("employeeId"))), (JObject)c.Body, "StartDate"); return None; };
            routes["Wage/DeleteWage"] = c => RemoveOn(c, "wage", "StartDate");
            routes["Wage/GetWage"] = c => WageOn(c.Body["Wages"], c.Date("date"), c.Int("jobId"), c.Int("depId"));

            // Benefits: added hours, balances, and the hours taken as misc entries of the category
            routes["Benefit/AddBenefit"] = c => AddBenefit(c, "Added");
            routes["Benefit/AddBenefitBalance"] = c => AddBenefit(c, "Balance");
            routes["Benefit/UpdateBenefit"] = c =>
            {
                var id = (int)c.Body["Id"];
                var list = lists.Where(l => l.Key.StartsWith("benefit/")).Select(l => l.Value).FirstOrDefault(l => l.Any(b => (int)b["Id"] == id))
                    ?? throw new ArgumentException($"Benefit {id} not found");
                var index = list.FindIndex(b => (int)b["Id"] == id);
                c.Body["Kind"] = list[index]["Kind"];
                list[index] = (JObject)c.Body;
                return None;
            };
            routes["Benefit/DeleteBenefit"] = c => lists.Where(l => l.Key.StartsWith("benefit/")).Sum(l => l.Value.RemoveAll(b => (int)b["Id"] == c.Int("benefitId")));
            routes["Benefit/GetBenefits"] = c =>
            {
                var employee = Employee(c.Int("employeeId"));
                var category = c.Int("categoryId");
                return List("benefit", employee).GroupBy(b => (int)b["CategoryId"]).Where(g => category == 0 || g.Key == category).OrderBy(g => g.Key).Select(g =>
                {
                    double Sum(string kind) => g.Where(b => (string)b["Kind"] == kind).Sum(b => (double)b["AmountHours"]);
                    var taken = List("misc", employee).Where(m => (int)m["CategoryId"] == g.Key).ToList();
                    var allowed = Sum("Balance") + Sum("Added");
                    return new JObject
                    {
                        ["CategoryId"] = g.Key, ["CarriedOver"] = Sum("Balance"), ["ManuallyAdded"] = Sum("Added"), ["Allowed"] = allowed,
                        ["Taken"] = taken.Sum(m => (double)m["Hours"]), ["TakenCount"] = taken.Count,
                        ["Left"] = allowed - taken.Sum(m => (double)m["Hours"]), ["CurrentCycleStartDate"] = g.Min(b => D(b, "StartDate"))
                    };
                }).ToList();
            };

            // Badges per device
            routes["BadgeRepository/AddBadgeToDevice"] = c => { Badges(c).Add(c.Int("badge")); return None; };
            routes["BadgeRepository/RemoveBadgeFromDevice"] = c =>
            {
                if (!Badges(c).Remove(c.Int("badge"))) throw new ArgumentException($"Badge {c.Q("badge")} is not on device {c.Q("deviceId")}");
                return None;
            };

            // Timecards and punch analysis
            routes["Timecard/GetTimecards"] = c => Timecards(c, bool.Parse(c.Q("showAbsences")), false, false);
            routes["Timecard/GetTimecardsLite"] = c => Timecards(c, bool.Parse(c.Q("showAbsences")), true, false);
            routes["Timecard/GetTimecardsWithWage"] = c => Timecards(c, false, false, true);
            routes["Timecard/GetPunchAnalysis"] = c => Employees(c.Ids).SelectMany(e => Days(c, e).Select(day =>
            {
                var times = day.Select(p => D(p, "OriginalDate")).ToList();
                var worked = Enumerable.Range(0, times.Count / 2).Aggregate(TimeSpan.Zero, (sum, i) => sum + (times[2 * i + 1] - times[2 * i]));
                var total = times.Last() - times[0];
                return new JObject
                {
                    ["EmployeeId"] = e, ["Date"] = day.Key, ["InActual"] = times[0], ["OutActual"] = times.Count > 1 ? (JToken)times.Last() : null,
                    ["ActualWorkedHours"] = new DateTime(worked.Ticks), ["TotalShiftDuration"] = new DateTime(total.Ticks),
                    ["BreakActual"] = new DateTime((total - worked).Ticks)
                };
            })).ToList();
        }

        /// <summary>The badges stored for a device.</summary>
        public int[] BadgesOn(int deviceId) => badges.TryGetValue(deviceId, out var set) ? set.ToArray() : new int[0];

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    Handle(context);
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose() => listener.Close();

        void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            int status = 200;
            string text;
            try
            {
                var parts = request.Url.AbsolutePath.Substring("/JsonApi/".Length).Split('/');
                var name = parts.Length > 1 ? parts[0] + "/" + parts[1] : parts[0];
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                if (!routes.TryGetValue(name, out var route))
                {
                    status = 404;
                    text = "No method " + name;
                }
                else if (!name.Equals("TimeCard/Login", StringComparison.OrdinalIgnoreCase) && !Authorized(request))
                {
                    status = 401;
                    text = "Login required";
                }
                else
                {
                    var call = new Call { Query = request.QueryString, Body = body.Trim().Length == 0 ? null : JToken.Parse(body), Response = response,
                        PathId = parts.Length > 2 ? int.Parse(parts[2], CultureInfo.InvariantCulture) : 0 };
                    var result = route(call);
                    text = result == None ? "" : JsonConvert.SerializeObject(result);
                }
            }
            catch (Exception e)
            {
                status = e is UnauthorizedAccessException ? 401 : 500;
                text = e.Message;
            }
            var bytes = Encoding.UTF8.GetBytes(text);
            response.StatusCode = status;
            response.ContentType = status == 200 ? "application/json; charset=utf-8" : "text/plain; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        bool Authorized(HttpListenerRequest request)
        {
            var cookie = request.Cookies[CookieName];
            if (cookie != null && sessions.Contains(cookie.Value))
                return true;
            var basic = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            return loggedIn && request.Headers["Authorization"] == basic;
        }

        SortedDictionary<int, JObject> Definitions(string kind)
        {
            if (!definitions.TryGetValue(kind, out var store))
                definitions[kind] = store = new SortedDictionary<int, JObject>();
            return store;
        }

        List<JObject> List(string kind, int employeeId)
        {
            var key = kind + "/" + employeeId;
            if (!lists.TryGetValue(key, out var list))
                lists[key] = list = new List<JObject>();
            return list;
        }

        int Employee(int id) => Definitions("Employee").ContainsKey(id) ? id : throw new ArgumentException($"Employee {id} not found");

        IEnumerable<int> Employees(int[] ids) => ids ?? Definitions("Employee").Keys.ToArray();

        static JObject Strip(JObject o)
        {
            o.Remove("Statuses");
            return o;
        }

        int Add(SortedDictionary<int, JObject> store, JObject o)
        {
            o["Id"] = ++nextId;
            store[nextId] = Strip(o);
            return nextId;
        }

        static List<JObject> Select(IEnumerable<JObject> items, int[] ids) => items.Where(o => ids == null || ids.Contains((int)o["Id"])).ToList();

        static DateTime D(JToken o, string field) => (DateTime)o[field];

        // Query dates carry whole seconds only
        static bool Same(DateTime a, DateTime b) => a.Ticks / TimeSpan.TicksPerSecond == b.Ticks / TimeSpan.TicksPerSecond;

        static bool InRange(Call c, JToken o, string field, string from, string to) => D(o, field).Date >= c.Date(from).Date && D(o, field).Date <= c.Date(to).Date;

        static void Put(List<JObject> list, JObject o, string key)
        {
            list.RemoveAll(x => Same(D(x, key), D(o, key)));
            list.Add(o);
        }

        object PutById(Call c, string kind)
        {
            var list = List(kind, Employee(c.Int("employeeId")));
            var id = (int)c.Body["Id"];
            if (id == 0 || list.RemoveAll(x => (int)x["Id"] == id) == 0)
                c.Body["Id"] = ++nextId;
            list.Add((JObject)c.Body);
            return None;
        }

        object RemoveOn(Call c, string kind, string field) => List(kind, c.Int("employeeId")).RemoveAll(x => Same(D(x, field), c.Date("date")));

        List<JObject> PerEmployee(Call c, string kind, string field, string name, string from, string to) => Employees(c.Ids).Select(e => new JObject
        {
            ["EmployeeId"] = e, [name] = new JArray(List(kind, e).Where(x => InRange(c, x, field, from, to)).OrderBy(x => D(x, field)))
        }).ToList();

        object AddBenefit(Call c, string kind)
        {
            c.Body["Id"] = ++nextId;
            c.Body["Kind"] = kind;
            List("benefit", Employee(c.Int("employeeId"))).Add((JObject)c.Body);
            return nextId;
        }

        SortedSet<int> Badges(Call c)
        {
            var device = c.Int("deviceId");
            if (!data["Devices"].Any(d => (int)d["Id"] == device)) throw new ArgumentException($"Device {device} not found");
            if (!badges.TryGetValue(device, out var set))
                badges[device] = set = new SortedSet<int>();
            return set;
        }

        // The wage in force on the date (the last one started by then); with job costing, the job's or else the department's wage
        static JObject WageOn(JToken wages, DateTime date, int? jobId, int? departmentId)
        {
            var wage = wages?.Type == JTokenType.Array ? wages.Where(w => D(w, "StartDate") <= date).OrderBy(w => D(w, "StartDate")).LastOrDefault() : null;
            if (wage == null) return null;
            var amount = (double)wage["Amount"];
            if ((bool?)wage["UseJobCosting"] == true)
            {
                JToken Sub(string list, int? id) => wage[list]?.Type == JTokenType.Array ? wage[list].FirstOrDefault(j => (int)j["ReferenceId"] == id) : null;
                var sub = Sub("JobWages", jobId) ?? Sub("DepartmentWages", departmentId);
                if (sub != null) amount = (bool)sub["UseBase"] ? (double)sub["BaseWage"] : (double)sub["OverridenWage"];
            }
            var result = (JObject)wage.DeepClone();
            result["Calculated"] = amount;
            return result;
        }

        // The employee's punches in the call's range, one group a day, in time order
        IEnumerable<IGrouping<DateTime, JObject>> Days(Call c, int employeeId) => List("punch", employeeId)
            .Where(p => InRange(c, p, "OriginalDate", "startDate", "endDate")).OrderBy(p => D(p, "OriginalDate")).GroupBy(p => D(p, "OriginalDate").Date);

        // Each day's punches paired in time order into in/out lines; a lone last punch gives a line missing its out
        List<JObject> Timecards(Call c, bool showAbsences, bool lite, bool withWage) => Employees(c.Ids).Select(e =>
        {
            var employee = Definitions("Employee")[Employee(e)];
            var lines = new List<JObject>();
            var days = Days(c, e).ToDictionary(g => g.Key, g => g.ToList());
            for (var day = c.Date("startDate").Date; day <= c.Date("endDate").Date; day = day.AddDays(1))
            {
                var status = List("status", e).Where(s => D(s, "Date") <= day).OrderBy(s => D(s, "Date")).LastOrDefault();
                if (!days.TryGetValue(day, out var punches))
                {
                    if (showAbsences && List("schedule", e).Any(s => D(s, "Date").Date == day && (bool)s["Work"]))
                        lines.Add(new JObject { ["Date"] = day, ["IsMissing"] = true, ["DivisionId"] = employee["DivisionId"], ["Status"] = 1 });
                    continue;
                }
                for (var i = 0; i < punches.Count; i += 2)
                {
                    var start = punches[i];
                    var stop = i + 1 < punches.Count ? punches[i + 1] : null;
                    var line = new JObject
                    {
                        ["Date"] = day, ["StartDate"] = start["OriginalDate"], ["StopDate"] = stop?["OriginalDate"], ["IsMissing"] = stop == null,
                        ["Reg"] = stop == null ? 0 : (D(stop, "OriginalDate") - D(start, "OriginalDate")).TotalHours,
                        ["JobId"] = start["JobId"], ["DepartmentId"] = start["DepartmentId"], ["DivisionId"] = employee["DivisionId"], ["Status"] = 1
                    };
                    if (!lite)
                    {
                        line["StartPunch"] = start.DeepClone();
                        line["StopPunch"] = stop?.DeepClone();
                        line["EmployeeStatus"] = status?.DeepClone();
                    }
                    var wage = withWage ? WageOn(new JArray(List("wage", e)), D(start, "OriginalDate"), (int?)start["JobId"], (int?)start["DepartmentId"]) : null;
                    if (wage != null)
                    {
                        line["Wage"] = wage["Calculated"];
                        line["WageType"] = wage["Type"];
                    }
                    lines.Add(line);
                }
            }
            return new JObject { ["EmployeeId"] = e, ["Timecards"] = new JArray(lines) };
        }).ToList();

        static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: ApiServer.exe <port> <user> <password>");
                return 2;
            }
            var server = new ApiServer(int.Parse(args[0]), args[1], args[2]);
            server.Start();
            Console.WriteLine($"ApiServer listening on http://127.0.0.1:{args[0]}/JsonApi/");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        class Call
        {
            public NameValueCollection Query;
            public JToken Body;
            public int PathId;
            public HttpListenerResponse Response;
            public int[] Ids => Body?.Type == JTokenType.Array ? Body.ToObject<int[]>() : null;
            public string Q(string name) => Query[name] ?? throw new ArgumentException("Missing parameter " + name);
            public int Int(string name) => int.Parse(Q(name), CultureInfo.InvariantCulture);
            public DateTime Date(string name) => DateTime.Parse(Q(name), CultureInfo.InvariantCulture);
        }
    }
}
