// Stand-in for the game's web server (AppSettings.ServerUrl): a small HTTP server on 127.0.0.1 serving server-data.json.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

public static class GameServer
{
    static HttpListener _listener;
    static JsonObject _data;
    static string _root;

    // A 2x2 PNG served for every video preview.
    static readonly byte[] PreviewPng = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAAEElEQVR4nGNwWOAARAwQCgAfjgSBschmGgAAAABJRU5ErkJggg==");

    // Starts the server once on a free port; returns the URL to put in AppSettings.ServerUrl.
    public static string Start()
    {
        if (_listener != null)
            return _root + "/api";
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        _root = "http://127.0.0.1:" + port;
        string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Server", "server-data.json"));
        _data = JsonNode.Parse(json.Replace("{SERVER}", _root)).AsObject();
        _listener = new HttpListener();
        _listener.Prefixes.Add(_root + "/");
        _listener.Start();
        var thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
        thread.Start(_listener);
        return _root + "/api";
    }

    static void Serve(object state)
    {
        var listener = (HttpListener)state;
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = listener.GetContext(); }
            catch (Exception) { return; }
            try { Handle(ctx); }
            catch (Exception e) { Console.Error.WriteLine("[GameServer] " + e.Message); }
            finally { ctx.Response.Close(); }
        }
    }

    static void Handle(HttpListenerContext ctx)
    {
        var req = ctx.Request;
        byte[] body;
        if (req.Url.AbsolutePath.StartsWith("/preview/"))
        {
            ctx.Response.ContentType = "image/png";
            body = PreviewPng;
        }
        else
        {
            // The fields come in a url-encoded POST body (WWWForm), or in the query string.
            var fields = HttpUtility.ParseQueryString(req.Url.Query);
            if (req.HasEntityBody)
                using (var reader = new StreamReader(req.InputStream, Encoding.UTF8))
                    fields.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
            ctx.Response.ContentType = "application/json; charset=utf-8";
            body = Encoding.UTF8.GetBytes(Answer(fields).ToJsonString());
        }
        ctx.Response.ContentLength64 = body.Length;
        ctx.Response.OutputStream.Write(body, 0, body.Length);
    }

    static JsonObject Answer(NameValueCollection fields)
    {
        string action = fields["action"];
        if (action == "getRate")
            return GetRate(fields);
        if (action == "getParameters")
            return Reply("0", new JsonObject { ["videos"] = _data["videos"].DeepClone() });
        return Reply("1", "Unknown action: " + action);
    }

    static JsonObject Reply(string error, JsonNode response)
    {
        return new JsonObject { ["error"] = error, ["response"] = response };
    }

    // Players ranked by score_week or score_month; only the listed friends when friends_* fields come.
    static JsonObject GetRate(NameValueCollection fields)
    {
        string type = fields["type"] ?? "score_week";
        if (type != "score_week" && type != "score_month")
            return Reply("1", "Unknown type: " + type);
        int from, count;
        if (!int.TryParse(fields["from"], out from) || from < 1) from = 1;
        if (!int.TryParse(fields["count"], out count) || count < 0) count = 50;

        // network ("fb", "gp", ...) -> the friend ids sent for it
        var friends = new Dictionary<string, HashSet<string>>();
        foreach (string key in fields.AllKeys.Where(k => k != null && k.StartsWith("friends_")))
            friends[key.Substring(8)] = new HashSet<string>(fields[key].Split(',').Select(s => s.Trim()));

        var players = _data["players"].AsArray().Select(p => p.AsObject());
        if (friends.Count > 0)
            players = players.Where(p => friends.Any(f =>
            {
                var id = p["ids"]?[f.Key];
                return id != null && f.Value.Contains(id.GetValue<string>());
            }));
        var ranked = players.OrderByDescending(p => p[type].GetValue<int>())
            .ThenBy(p => p["user_id"].GetValue<int>()).ToList();

        var users = new JsonArray();
        for (int i = from - 1; i < ranked.Count && users.Count < count; i++)
        {
            var p = ranked[i];
            users.Add(new JsonObject
            {
                ["rate"] = i + 1,
                ["user_id"] = p["user_id"].GetValue<int>(),
                ["first_name"] = p["first_name"]?.GetValue<string>(),
                ["last_name"] = p["last_name"]?.GetValue<string>(),
                ["score_week"] = p["score_week"].GetValue<int>(),
                ["score_month"] = p["score_month"].GetValue<int>(),
            });
        }
        return Reply("0", new JsonObject { ["users"] = users });
    }
}
