// Stand-in for the clock device that SolsaVex.NordevexClockConnector talks to: serves its JSON API on
// http://127.0.0.1:<port>/Api/ and keeps users, photos, the punch log, settings, time zones, bells and its clock in
// memory. `ClockDevice.exe <port> <password>`; a line `punch <pin>` on stdin punches as a person would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

[assembly: AssemblyVersion("1.0.0.0")]

namespace ClockDevice
{
    public sealed class ClockServer : IDisposable
    {
        private const string DateFormat = "yyyyMMddHHmmss";
        private readonly HttpListener listener = new HttpListener();
        private readonly int password;
        private readonly SortedDictionary<int, JObject> users = new SortedDictionary<int, JObject>();
        private readonly Dictionary<int, byte[]> userPhotos = new Dictionary<int, byte[]>();
        private readonly List<JObject> log = new List<JObject>();
        private readonly List<Photo> photos = new List<Photo>();
        private readonly Dictionary<string, string> settings = new Dictionary<string, string>();
        private readonly SortedDictionary<int, JObject> timeZones = new SortedDictionary<int, JObject>();
        private int logCursor;
        private TimeSpan clockOffset;
        private string serialNumber = "";

        /// <summary>Bell schedules and punch menu as last sent (the client has no call to read them back).</summary>
        public JArray Bells { get; private set; } = new JArray();
        public JArray PunchMenu { get; private set; } = new JArray();

        private sealed class Photo
        {
            public int Pin;
            public DateTime Date;
            public bool Succeeded, Marked;
            public byte[] Data;
        }

        public ClockServer(int port, int password)
        {
            this.password = password;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/Api/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public DateTime Now => DateTime.SpecifyKind(DateTime.UtcNow.Add(clockOffset), DateTimeKind.Unspecified);

        /// <summary>A person punches at the clock: a known PIN is logged; either way the camera keeps a photo.</summary>
        public bool Punch(int pin, byte[] photo = null)
        {
            lock (this)
            {
                var now = Now;
                now = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
                var known = users.ContainsKey(pin);
                if (known)
                    log.Add(new JObject { ["Pin"] = pin, ["Date"] = now, ["Action"] = 0, ["ActionParam"] = null, ["VerifyType"] = 0, ["MealWaivingState"] = null });
                photos.Add(new Photo { Pin = pin, Date = now, Succeeded = known, Data = photo ?? (userPhotos.TryGetValue(pin, out var p) ? p : new byte[0]) });
                return known;
            }
        }

        public void Dispose() => listener.Close();

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                var resp = ctx.Response;
                int status = 200;
                byte[] body;
                try
                {
                    if (ctx.Request.Headers["Communication-Password"] != password.ToString(CultureInfo.InvariantCulture))
                        throw new InvalidOperationException("Wrong communication password");
                    byte[] input;
                    using (var ms = new MemoryStream()) { ctx.Request.InputStream.CopyTo(ms); input = ms.ToArray(); }
                    var path = ctx.Request.Url.AbsolutePath;
                    var raw = ctx.Request.RawUrl;
                    var query = raw.Contains("?") ? raw.Substring(raw.IndexOf('?') + 1) : "";
                    object result;
                    lock (this) result = Handle(path.Substring(path.LastIndexOf('/') + 1), ParseQuery(query), input);
                    body = result as byte[] ?? Encoding.UTF8.GetBytes(result as string ?? JsonConvert.SerializeObject(result));
                }
                catch (Exception ex)
                {
                    status = 500;
                    body = Encoding.UTF8.GetBytes(ex.Message);
                }
                try
                {
                    resp.StatusCode = status;
                    resp.ContentLength64 = body.Length;
                    resp.OutputStream.Write(body, 0, body.Length);
                    resp.Close();
                }
                catch (Exception) { }
            }
        }

        private static Dictionary<string, string> ParseQuery(string query)
        {
            var q = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var i = pair.IndexOf('=');
                q[Uri.UnescapeDataString(i < 0 ? pair : pair.Substring(0, i))] = i < 0 ? "" : pair.Substring(i + 1); // values stay escaped
            }
            return q;
        }

        private static string Arg(Dictionary<string, string> q, string name)
        {
            if (!q.TryGetValue(name, out var v))
                throw new ArgumentException("Missing parameter " + name);
            return Uri.UnescapeDataString(v.Replace('+', ' '));
        }

        private static int Int(Dictionary<string, string> q, string name) => int.Parse(Arg(q, name), CultureInfo.InvariantCulture);
        private static bool Bool(Dictionary<string, string> q, string name) => bool.Parse(Arg(q, name));
        private static JToken Json(byte[] input) => JToken.Parse(Encoding.UTF8.GetString(input));

        private object Handle(string method, Dictionary<string, string> q, byte[] input)
        {
            switch (method)
            {
                case "SetDateTime":
                    var date = Arg(q, "date");
                    clockOffset = date.Length == 0 ? TimeSpan.Zero
                        : DateTime.ParseExact(date, DateFormat, CultureInfo.InvariantCulture) - DateTime.UtcNow;
                    return "";
                case "Restart":
                    log.Add(new JObject { ["Date"] = Now, ["Action"] = Bool(q, "device") ? "RestartDevice" : "RestartProgram" });
                    return "";
                case "GetSerialNumber": return new JValue(serialNumber);
                case "SetSerialNumber": serialNumber = Arg(q, "sn"); return "";
                case "GetVersion": return new JValue(typeof(ClockServer).Assembly.GetName().Version.ToString());
                case "GetDeviceInfo":
                    return new JObject
                    {
                        ["Device"] = "ClockDevice", ["Model"] = "ClockDevice stand-in", ["Serial"] = serialNumber,
                        ["Host"] = Environment.MachineName, ["OsVersion"] = Environment.OSVersion.VersionString, ["Sdk"] = 0,
                        ["Display"] = $"{users.Count} users, {log.Count} log entries, {photos.Count} photos",
                    };
                case "GetAllUsers": return users.Values.Skip(Int(q, "skip")).Take(Int(q, "take")).ToList();
                case "GetAllUsersShort":
                    return users.Values.Select(u => { var s = (JObject)u.DeepClone(); s.Remove("Fingers"); return s; }).ToList();
                case "GetAllUserIds": return users.Keys.ToList();
                case "GetUser": return users.TryGetValue(Int(q, "pin"), out var found) ? found : null;
                case "CreateUser":
                    var user = (JObject)Json(input);
                    var pin = (int)user["Pin"];
                    if (users.TryGetValue(pin, out var old) && !Bool(q, "updateName"))
                        user["Name"] = old["Name"];
                    users[pin] = user;
                    return "";
                case "SetUserNames":
                    foreach (var name in ((JObject)Json(input)).Properties())
                        if (users.TryGetValue(int.Parse(name.Name, CultureInfo.InvariantCulture), out var u))
                            u["Name"] = name.Value;
                    return "";
                case "DeleteUser":
                    users.Remove(Int(q, "pin"));
                    userPhotos.Remove(Int(q, "pin"));
                    return "";
                case "SetUserTimeZone":
                    var tzUser = User(Int(q, "pin"));
                    for (var i = 1; i <= 3; i++)
                        tzUser["TimeZone" + i] = Int(q, "tz" + i);
                    return "";
                case "GetUserPhoto": return userPhotos.TryGetValue(Int(q, "pin"), out var photo) ? photo : new byte[0];
                case "SetUserPhoto":
                    User(Int(q, "pin"));
                    userPhotos[Int(q, "pin")] = input;
                    return "";
                case "GetLog":
                    var from = Bool(q, "onlyNew") ? logCursor : 0;
                    logCursor = log.Count;
                    return log.Skip(from).ToList();
                case "GetAttendancePhotos":
                    var succeeded = Bool(q, "succeeded");
                    var failed = Bool(q, "failed");
                    return photos.Where(p => p.Succeeded ? succeeded : failed)
                                 .Select(p => new { p.Pin, p.Date, p.Succeeded }).ToList();
                case "GetAttendancePhoto":
                    var wanted = photos.FirstOrDefault(p => p.Pin == Int(q, "pin") && p.Succeeded == Bool(q, "succeeded")
                                                            && p.Date.ToString(DateFormat, CultureInfo.InvariantCulture) == Arg(q, "date"));
                    if (wanted == null)
                        throw new InvalidOperationException("No such attendance photo");
                    wanted.Marked = true;
                    return wanted.Data;
                case "DeleteMarkedAttendancePhotos": return photos.RemoveAll(p => p.Marked).ToString(CultureInfo.InvariantCulture);
                case "GetSettings":
                    if (!q.ContainsKey("settings"))
                        return settings;
                    return q["settings"].Split(',').Select(n => Uri.UnescapeDataString(n.Replace('+', ' '))).Where(settings.ContainsKey)
                                        .ToDictionary(n => n, n => settings[n]);
                case "SetSettings":
                    foreach (var pair in JsonConvert.DeserializeObject<Dictionary<string, string>>(Encoding.UTF8.GetString(input)))
                        settings[pair.Key] = pair.Value;
                    return "";
                case "GetTimeZones": return timeZones.Values.ToList();
                case "SetTimeZones":
                    foreach (JObject tz in (JArray)Json(input))
                        timeZones[(int)tz["Index"]] = tz;
                    return "";
                case "SetBellSchedules":
                    var bells = (JArray)Json(input);
                    foreach (var bell in bells)
                        if (!DateTime.TryParseExact((string)bell["Time"], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
                            throw new FormatException("Bad bell time: " + bell["Time"]);
                    Bells = bells;
                    return "";
                case "SetPunchMenu": PunchMenu = (JArray)Json(input); return "";
                default: throw new InvalidOperationException("Unknown method " + method);
            }
        }

        private JObject User(int pin) => users.TryGetValue(pin, out var u) ? u : throw new KeyNotFoundException("No user " + pin);

        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 8080;
            var server = new ClockServer(port, args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 0);
            Console.WriteLine("ClockDevice listening on http://127.0.0.1:" + port + "/Api/");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length >= 2 && words[0] == "punch" && int.TryParse(words[1], out var pin))
                {
                    var known = server.Punch(pin);
                    Console.WriteLine($"punch {pin} at {server.Now:yyyy-MM-dd HH:mm:ss}: {(known ? "logged" : "unknown user, photo only")}");
                }
                else if (words.Length > 0)
                    Console.WriteLine("usage: punch <pin>");
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
