// Stands in for the app's HTTP/JSON backend; all state is kept in memory.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

Backend.Build(args).Run();

public static class Backend
{
    class User { public int Id; public string Mobile, Pwd, Name, Code, Parent; public decimal Earn; public HashSet<string> Done = new(); public List<Wd> Wds = new(); }
    record Wd(bool IsGiven, string No, decimal ReqstAmt, string OpName, string Date);
    record Msg(string txtFrom, string txtTo, string txt, string txttime);

    public static WebApplication Build(string[] args)
    {
        var b = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        b.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
        var app = b.Build();
        var cfg = app.Configuration;
        var users = new List<User>(); var msgs = new List<Msg>(); var gate = new object();
        const string NoParent = "Parent is not Available.", NoUser = "Unknown user.";
        object F(string f, string info) => new { flag = f, info };
        object Ok(User u, string info) => new { flag = "0", info, mUsr = u.Id.ToString(), mUsrReferal = u.Code };
        string Now() => DateTime.Now.ToString("dd-MM-yyyy hh:mm tt", CultureInfo.InvariantCulture);
        string Day(int id) => $"{DateTime.Today:yyyy-MM-dd}:{id}";
        User ByCode(string c) => users.Find(u => c != "" && u.Code == c);
        decimal WdTot(User u) => u?.Wds.Sum(w => w.ReqstAmt) ?? 0;
        List<(int Id, string Kind)> Plan()
        {
            var l = new List<(int, string)>();
            foreach (var k in new[] { "View", "Click", "Install" })
                for (int i = cfg.GetValue<int>($"Tasks:{k}"); i > 0; i--) l.Add((l.Count + 1, k));
            return l;
        }
        var api = new Dictionary<string, Func<Func<string, string>, User, object>>(StringComparer.OrdinalIgnoreCase)
        {
            ["SignUp"] = (a, _) =>
            {
                if (users.Exists(x => x.Mobile == a("signinId"))) return F("1", "This mobile number is already registered.");
                var p = a("mUsrReferal");
                if (p != "" && ByCode(p) == null) return F("1", NoParent);
                var u = new User { Id = users.Count + 1, Mobile = a("signinId"), Pwd = a("signinPwd"), Name = a("FirstName"), Parent = p == "" ? null : p };
                u.Code = "RC" + (1000 + u.Id);
                users.Add(u);
                return Ok(u, "Sign up successful.");
            },
            ["SignIn"] = (a, _) => users.Find(x => x.Mobile == a("signinId") && x.Pwd == a("signinPwd")) is { } u
                ? Ok(u, "Signed in.") : F("1", "Wrong mobile number or password."),
            ["GetAds"] = (a, _) => new { benrCode = cfg["Ads:Banner"], IntrstlCode = cfg["Ads:Interstitial"] },
            ["TaskResult"] = (a, u) =>
            {
                if (u == null || a("Challenge") != "challenge1") return F("1", "Request not allowed.");
                var p = Plan();
                int T(string k) => p.Count(t => t.Kind == k);
                int L(string k) => p.Count(t => t.Kind == k && !u.Done.Contains(Day(t.Id)));
                return new { VwTot = T("View"), VwLeft = L("View"), ClikTot = T("Click"), ClikLeft = L("Click"), InstllTot = T("Install"), InstllLeft = L("Install") };
            },
            ["Tasks"] = (a, u) =>
            {
                if (u == null) return F("1", NoUser);
                var t = Plan().FirstOrDefault(x => !u.Done.Contains(Day(x.Id)));
                return t.Id == 0 ? F("1", "All tasks are done for today. Come back tomorrow.")
                    : new { udtaskid = t.Id, Taskon = t.Kind, liveAdType = cfg[$"AdType:{t.Kind}"], PerSec = cfg.GetValue<double>("PerSec") };
            },
            ["TaskProgress"] = (a, u) =>
            {
                if (u == null) return F("1", NoUser);
                if (!bool.TryParse(a("IsDone"), out var d) || !d) return F("0", "Task not completed, no reward this time.");
                if (int.TryParse(a("udtaskid"), out var id) && id > 0 && id <= Plan().Count && u.Done.Add(Day(id)))
                    u.Earn += cfg.GetValue<decimal>("Reward");
                return F("0", "Task completed.");
            },
            ["MyEarning"] = (a, u) => new { EarnTot = u?.Earn ?? 0, WdTot = WdTot(u), Balance = (u?.Earn ?? 0) - WdTot(u) },
            ["WithdrawAppeal"] = (a, u) =>
            {
                if (u == null) return F("1", NoUser);
                if (!decimal.TryParse(a("Enamt"), NumberStyles.Float, CultureInfo.InvariantCulture, out var m) || m <= 0) return F("1", "Enter a valid amount.");
                if (m > u.Earn - WdTot(u)) return F("1", "Amount is more than your balance.");
                u.Wds.Add(new(false, a("signinId"), m, cfg[$"Operators:{a("OpId")}"] ?? a("OpId"), Now()));
                return F("0", "Recharge request received.");
            },
            ["WdAppealList"] = (a, u) => new { WdAppealList = u?.Wds.ToList() ?? new() },
            ["ChatText"] = (a, _) => { msgs.Add(new(a("signinId"), "Support", a("text"), Now())); return F("0", "Message sent."); },
            ["ChatHistory"] = (a, _) => new { ChatHistoryList = msgs.Where(m => m.txtFrom == a("signinId") || m.txtTo == a("signinId")).ToList() },
            ["News"] = (a, _) => new { NewsList = cfg.GetSection("News").GetChildren().Select(c => c.Value).ToList() },
            ["MyNetwork"] = (a, u) => new { MyNetworkList = users.Where(x => x.Parent != null && x.Parent == u?.Code).Select(x => new { FirstName = x.Name, signinId = x.Mobile }).ToList() },
            ["UpdateReferal"] = (a, u) =>
            {
                if (u == null) return F("1", NoUser);
                if (u.Parent != null) return F("1", "Your referral code is already set.");
                var p = ByCode(a("mUsrReferal"));
                if (p == null || p == u) return F("1", NoParent);
                u.Parent = p.Code;
                return F("0", "Referral code updated.");
            },
        };
        app.MapPost("/api/{name}", async (string name, HttpRequest req) =>
        {
            if (!api.TryGetValue(name, out var h)) return Results.NotFound();
            try
            {
                var s = await new StreamReader(req.Body).ReadToEndAsync();
                var o = (JsonObject)(string.IsNullOrWhiteSpace(s) ? new JsonObject() : JsonNode.Parse(s));
                string A(string k) => o[k] is { } n ? n.GetValueKind() == JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString() : "";
                lock (gate) return Results.Json(h(A, int.TryParse(A("mUsr"), out var i) && i > 0 && i <= users.Count ? users[i - 1] : null));
            }
            catch { return Results.Json(F("01", "Something went wrong.")); }
        });
        return app;
    }
}
