// Stands in for the SolviTo data service and the GARRETRA data service, the two servers the app talks to.
// Written from the calls of their clients (SolviTo.DataService, GARRETRA.DataService.Client): it loads
// one JSON data file at start, answers from it and keeps what clients send in memory.
// Start: dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080 [--data FILE]
// In-process: var app = Server.Program.Start("http://127.0.0.1:0"); var url = app.Urls.First(); ... app.StopAsync();
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
    public class Session
    {
        public string Client;
        public int? UserID;
        public int? TerminalID;
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            var i = Array.IndexOf(args, "--data");
            var app = Build(args, i >= 0 && i + 1 < args.Length ? args[i + 1] : null);
            app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine("Server listening on " + string.Join(", ", app.Urls)));
            app.Run();
        }

        /// <summary>
        /// Starts the server in-process (port 0 picks a free port; read it from app.Urls); stop it with StopAsync.
        /// </summary>
        public static WebApplication Start(string url, string dataFile = null)
        {
            var app = Build(new[] { "--urls", url }, dataFile);
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        static WebApplication Build(string[] args, string dataFile)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();
            new DataService(Path.GetFullPath(dataFile ?? Path.Combine(AppContext.BaseDirectory, "data.json"))).Map(app);
            return app;
        }
    }

    public partial class DataService
    {
        readonly JObject _data;
        readonly string _dir;
        readonly Dictionary<string, Session> _tokens = new Dictionary<string, Session>();
        readonly Dictionary<string, int> _counters = new Dictionary<string, int>();
        readonly JArray _transactions = new JArray(), _orders = new JArray(), _prints = new JArray(), _pushTokens = new JArray();
        int _nextID = 1000;

        public DataService(string dataFile)
        {
            _data = JObject.Parse(File.ReadAllText(dataFile));
            _dir = Path.GetDirectoryName(dataFile);
            foreach (var p in (_data["counters"] as JObject ?? new JObject()).Properties())
                _counters[p.Name] = (int)p.Value;
            LoadGarretra();
        }

        #region Helpers

        static IResult Json(object o, int status = 200, string type = "application/json") => Results.Text(JsonConvert.SerializeObject(o), type, null, status);

        /// <summary>The SolviTo Response envelope; status 0 = OK, 90000 = GeneralError.</summary>
        static IResult Ok(object content = null, int status = 0, string message = null) =>
            Json(new { StatusCode = status, BusinessError = 0, PosError = 0, Message = message, Content = content });

        static async Task<JObject> Body(HttpContext c)
        {
            using (var r = new StreamReader(c.Request.Body))
            {
                var s = await r.ReadToEndAsync();
                return string.IsNullOrWhiteSpace(s) ? new JObject() : JObject.Parse(s);
            }
        }

        /// <summary>Maps a POST whose JSON body the handler reads.</summary>
        static void Post(WebApplication app, string pattern, Func<JObject, HttpContext, IResult> handler) =>
            app.MapPost(pattern, async (HttpContext c) =>
            {
                var body = await Body(c);
                return handler(body, c);
            });

        IEnumerable<JObject> Rows(string name) => (_data[name] as JArray ?? new JArray()).Children<JObject>();

        IEnumerable<JObject> SyncRows(string name) => (_data["sync"]?[name] as JArray ?? new JArray()).Children<JObject>();

        static Session Sess(HttpContext c) => c.Items["session"] as Session;

        /// <summary>Rows matching every query parameter a row carries (case-insensitive name); modified and limitToUser
        /// apply to rows carrying Modified and UserID.</summary>
        static IEnumerable<JObject> Match(IEnumerable<JObject> rows, IQueryCollection query, Session s)
        {
            foreach (var kv in query)
            {
                string key = kv.Key, value = kv.Value;
                if (key == "modified")
                    rows = rows.Where(r => r["Modified"] == null || (DateTime)r["Modified"] >= DateTime.Parse(value, CultureInfo.InvariantCulture));
                else if (key == "limitToUser")
                    rows = rows.Where(r => value != "True" || !((int?)r["UserID"] is int id) || id == s?.UserID);
                else
                    rows = rows.Where(r => !(r.GetValue(key, StringComparison.OrdinalIgnoreCase) is JValue v) || Str(v) == value);
            }
            return rows;
        }

        /// <summary>Rows matching the filter's non-null fields; map entries "Field=Path" say where a field is found
        /// in the row ("Field=" ignores it); *DateFrom/*DateTo bound Time.</summary>
        static IEnumerable<JObject> Where(IEnumerable<JObject> rows, JObject filter, params string[] map)
        {
            var paths = map.Select(x => x.Split('=')).ToDictionary(x => x[0], x => x[1]);
            foreach (var p in filter.Properties().Where(x => x.Value.Type != JTokenType.Null).ToList())
            {
                var path = paths.TryGetValue(p.Name, out var x) ? x : p.Name;
                var value = p.Value;
                if (path == "")
                    continue;
                if (p.Name.EndsWith("DateFrom"))
                    rows = rows.Where(r => (DateTime)r["Time"] >= (DateTime)value);
                else if (p.Name.EndsWith("DateTo"))
                    rows = rows.Where(r => (DateTime)r["Time"] <= (DateTime)value);
                else
                    rows = rows.Where(r => r.SelectToken(path) is JValue v && Str(v) == Str(value));
            }
            return rows;
        }

        static string Str(JToken v) => Convert.ToString((v as JValue)?.Value, CultureInfo.InvariantCulture);

        static string Lines(JToken t) => t is JArray a ? string.Join("\r\n", a.Select(x => (string)x)) : (string)t;

        #endregion

        public void Map(WebApplication app)
        {
            app.UsePathBase("/SolviTo/DataService");
            app.UseRouting();
            app.Use(async (c, next) =>
            {
                var path = c.Request.Path.Value ?? "";
                var garretra = path.StartsWith("/garretra/", StringComparison.OrdinalIgnoreCase);
                if (garretra)
                    c.Response.Headers["X-GarretraDataService-Version"] = "1.0";
                var auth = c.Request.Headers.Authorization.ToString();
                lock (this)
                    c.Items["session"] = auth.StartsWith("Bearer ") && _tokens.TryGetValue(auth.Substring(7), out var s) ? s : null;
                if (Sess(c) == null && path != "/token" && !path.StartsWith("/_test/") && !path.EndsWith("/api/token/auth"))
                {
                    c.Response.StatusCode = 401;
                    return;
                }
                await next();
            });
            MapSolviTo(app);
            MapGarretra(app);
            app.MapGet("/_test/state", () =>
            {
                lock (this)
                    return Json(new { Transactions = _transactions, Orders = _orders, Prints = _prints, Counters = _counters, PushTokens = _pushTokens, Vouchers = _vouchers, VoucherFlights = _flights, Reservations = _reservations });
            });
        }

        void MapSolviTo(WebApplication app)
        {
            app.MapPost("/token", async (HttpContext c) =>
            {
                var f = await c.Request.ReadFormAsync();
                string grant = f["grant_type"], clientId = f["client_id"], secret = f["client_secret"], password = f["password"];
                string name = grant == "password" ? f["username"] : f["email"];
                if (!Rows("clients").Any(x => (string)x["Name"] == clientId && (string)x["Secret"] == secret))
                    return Json(new { error = "invalid_client" }, 400);
                int? user = int.TryParse(c.Request.Query["userid"], out var id) ? id : (int?)null;
                if (grant != "client_credentials")
                {
                    var login = Rows("logins").FirstOrDefault(x => (string)x["Grant"] == grant && (string)x["Name"] == name && (string)x["Password"] == password);
                    if (login == null)
                        return Json(new { error = "invalid_grant" }, 400);
                    user = (int)login["UserID"];
                }
                var token = Guid.NewGuid().ToString("N");
                lock (this)
                    _tokens[token] = new Session { Client = clientId, UserID = user, TerminalID = int.TryParse(c.Request.Query["TerminalID"], out var t) ? t : (int?)null };
                c.Response.Headers["X-DataService-Version"] = "99.0.0.0";
                return Json(new { access_token = token, token_type = "bearer", expires_in = 86400 });
            });

            app.MapGet("/system/me", (HttpContext c) =>
                Ok(SyncRows("users").Concat(SyncRows("externalusers")).FirstOrDefault(x => (int?)x["ID"] == Sess(c).UserID)));
            app.MapGet("/system/date", () => Ok(DateTime.Now));
            app.MapGet("/system/prompts", () => Ok(_data["prompts"] ?? new JObject()));
            Post(app, "/system/setpushnotificationtoken", (b, c) =>
            {
                lock (this)
                {
                    _pushTokens.Where(x => (string)x["Token"] == (string)b["Token"]).ToList().ForEach(x => x.Remove());
                    _pushTokens.Add(new JObject { ["Client"] = Sess(c).Client, ["UserID"] = Sess(c).UserID, ["Token"] = b["Token"], ["Mask"] = b["Mask"] });
                }
                return Ok();
            });
            Post(app, "/system/clearpushnotificationtoken", (b, c) =>
            {
                lock (this)
                    _pushTokens.Where(x => (string)x["Token"] == (string)b["Token"]).ToList().ForEach(x => x.Remove());
                return Ok();
            });

            app.MapGet("/terminal/config", (HttpContext c, int? applicationId) =>
            {
                var s = Sess(c);
                var cfg = Rows("terminalConfigs")
                    .Where(x => (string)x["Client"] == s.Client && ((int?)x["TerminalID"] == null || (int?)x["TerminalID"] == s.TerminalID) && (applicationId == null || (int)x["ApplicationID"] == applicationId))
                    .OrderBy(x => (int?)x["TerminalID"] == null).FirstOrDefault();
                if (cfg == null)
                    return Ok(null, 90000, "Terminal configuration not found");
                return Ok(new { ID = (int)cfg["ID"], ApplicationID = (int)cfg["ApplicationID"], Name = (string)cfg["Name"], ConfigData = Lines(cfg["ConfigData"]), Modified = (DateTime)cfg["Modified"] });
            });

            // Files live in files/<storageType>/<path> beside the data file.
            string FilePath(HttpContext c) => Path.Combine(_dir, "files", c.Request.Query["storageType"].ToString(), c.Request.Query["path"].ToString());
            app.MapGet("/file/list", (HttpContext c, string mask) =>
            {
                var dir = new DirectoryInfo(FilePath(c));
                if (!dir.Exists)
                    return Ok(new object[0]);
                var format = "yyyy-MM-ddTHH':'mm':'ss";
                return Ok(dir.GetDirectories(mask ?? "*").Select(x => new { x.Name, Type = "D", Size = 0L, Date = x.LastWriteTime.ToString(format) })
                    .Concat(dir.GetFiles(mask ?? "*").Select(x => new { x.Name, Type = "F", Size = x.Length, Date = x.LastWriteTime.ToString(format) })));
            });
            app.MapGet("/file", (HttpContext c) => File.Exists(FilePath(c)) ? Results.Bytes(File.ReadAllBytes(FilePath(c)), "application/octet-stream") : Results.NotFound());
            app.MapPost("/file", async (HttpContext c, bool overwrite) =>
            {
                var path = FilePath(c);
                if (File.Exists(path) && !overwrite)
                    return Ok(null, 90000, "File exists");
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (var fs = File.Create(path))
                    await c.Request.Body.CopyToAsync(fs);
                return Ok();
            });

            app.MapGet("/stock/balance", (HttpContext c) => Ok(Match(Rows("stockBalance"), c.Request.Query, Sess(c))));

            app.MapGet("/sync/{**name}", (HttpContext c, string name) =>
            {
                var rows = Match(SyncRows(name == "products/stream" ? "products" : name), c.Request.Query, Sess(c));
                return name == "products/stream" ? Json(rows) : Ok(rows);
            });

            // Images live in images/<id>.<ext> (thumbnail: <id>_th.<ext>, else the image itself).
            string ImageFile(int id, bool thumbnail)
            {
                var dir = Path.Combine(_dir, "images");
                var files = Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0];
                return (thumbnail ? files.FirstOrDefault(x => Path.GetFileNameWithoutExtension(x) == id + "_th") : null)
                    ?? files.FirstOrDefault(x => Path.GetFileNameWithoutExtension(x) == id.ToString());
            }
            app.MapGet("/image/{id:int}", (int id) => ImageFile(id, false) is string f ? Results.Bytes(File.ReadAllBytes(f), "image/jpeg") : Results.NotFound());
            app.MapGet("/image/{id:int}/thumbnail", (int id) => ImageFile(id, true) is string f ? Results.Bytes(File.ReadAllBytes(f), "image/jpeg") : Results.NotFound());

            Post(app, "/orders/{kind}/create", (order, c) =>
            {
                var kind = (string)c.Request.RouteValues["kind"];
                lock (this)
                {
                    var id = ++_nextID;
                    _orders.Add(new JObject { ["ID"] = id, ["Kind"] = kind, ["Order"] = order });
                    return Ok(id);
                }
            });

            app.MapGet("/v1/getcounter/{name}", (string name) =>
            {
                lock (this)
                    return Ok(_counters[name] = (_counters.TryGetValue(name, out var n) ? n : 0) + 1);
            });
            Post(app, "/v1/createtransaction", (b, c) =>
            {
                if (!(b["Transaction"] is JObject t))
                    return Ok(null, 90000, "Transaction missing");
                lock (this)
                {
                    t["ID"] = ++_nextID;
                    _transactions.Add(t);
                    return Ok((int)t["ID"]);
                }
            });
            Post(app, "/v1/gettransactionlist", (f, c) =>
            {
                lock (this)
                    return Ok(Where(_transactions.Children<JObject>(), f, "OrderID=Order.ID", "OrderType=Order.Type", "DistrictID=District.ID", "DepartmentID=Department.ID",
                        "OperationID=Operation.ID", "ProductID=Product.ID", "StockID=Stock.ID").ToList());
            });
            Post(app, "/v1/getstocklist", (f, c) => Ok(Where(SyncRows("stocks"), f, "StockID=ID", "GroupID=", "UserID=", "ExternalUserID=")));
            Post(app, "/v1/getimagelist", (f, c) => Ok(Where(Rows("images"), f)));
            app.MapGet("/v1/getimage/{id:int}", (int id) => ImageFile(id, false) is string f ? Ok(File.ReadAllBytes(f)) : Results.NotFound());
            Post(app, "/v1/getprinterlist", (f, c) => Ok(Where(Rows("printers"), f,
                "PrinterID=ID", "PrinterName=Name", "FactoryID=Factory.ID", "DepartmentID=Department.ID", "PrinterApplicationID=PrinterApplication.ID")));
            app.MapGet("/v1/getprinterbyid/{id:int}", (int id) => Rows("printers").FirstOrDefault(x => (int)x["ID"] == id) is JObject p ? Ok(p) : Results.NotFound());
            Post(app, "/v1/getreportlist", (f, c) => Ok(Where(Rows("reports"), f, "ReportID=ID")
                .Select(x => new { ID = (int)x["ID"], Name = (string)x["Name"], PrinterID = (int?)x["PrinterID"] })));
            Post(app, "/v1/printlabelreport", (p, c) =>
            {
                var report = Rows("reports").FirstOrDefault(x => (int)x["ID"] == ((int?)p["ReportID"] ?? 0));
                if (report == null)
                    return Ok(null, 90000, "Report not found");
                var printer = Rows("printers").FirstOrDefault(x => (int)x["ID"] == ((int?)p["PrinterID"] ?? (int?)report["PrinterID"] ?? 0));
                if (!(bool)p["ReturnParsedReportData"] && printer == null)
                    return Ok(null, 90000, "Printer not found");
                // Placeholders {Name}: a parameter (path, e.g. {Order.ID}), a custom parameter by its key, or a field of
                // the uploaded order the parameters name ({Order.Reference}, {Order.Lines[0].Quantity}).
                var values = new Dictionary<string, string>();
                lock (this)
                {
                    var order = _orders.FirstOrDefault(x => (int)x["ID"] == ((int?)p.SelectToken("Order.ID") ?? 0));
                    foreach (var v in (order?["Order"] as JContainer)?.Descendants().OfType<JValue>() ?? Enumerable.Empty<JValue>())
                        values[v.Path.Substring(order.Path.Length + 1)] = Str(v);
                }
                foreach (var v in p.Descendants().OfType<JValue>())
                    values[v.Path.StartsWith("CustomParameters.") ? v.Path.Substring(17) : v.Path] = Str(v);
                var text = Regex.Replace(Lines(report["Template"]) ?? "", @"\{([\w.\[\]]+)\}", m => values.TryGetValue(m.Groups[1].Value, out var s) ? s : "");
                if ((bool)p["ReturnParsedReportData"])
                    return Ok(text);
                lock (this)
                    _prints.Add(new JObject { ["PrinterID"] = printer["ID"], ["ReportID"] = report["ID"], ["Copies"] = p["Copies"], ["Text"] = text });
                return Ok();
            });
        }
    }
}
