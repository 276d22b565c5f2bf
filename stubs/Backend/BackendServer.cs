// Stand-in for the game's own backend (the leaderboard API and the `controls` endpoint), headless; not the
// real server. A small HTTP server on 127.0.0.1: it keeps the scores submitted to it (in memory, the last
// one per player and package), answers the global and friends leaderboards from them, highest first, serves
// `controls` from a file, and a placeholder picture per player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Backend
{
    public sealed class BackendServer : IDisposable
    {
        // A 1x1 PNG: the picture every player has.
        static readonly byte[] Picture = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");

        readonly HttpListener listener = new HttpListener();
        readonly string baseUrl;
        readonly string controlsFile;
        readonly Dictionary<string, JObject> scores = new Dictionary<string, JObject>();
        Thread thread;

        /// <summary>baseUrl like http://127.0.0.1:5000; controlsFile is the JSON served at .../controls.</summary>
        public BackendServer(string baseUrl, string controlsFile)
        {
            this.baseUrl = baseUrl.TrimEnd('/');
            this.controlsFile = controlsFile;
            listener.Prefixes.Add(this.baseUrl + "/");
        }

        public static BackendServer Start(string baseUrl, string controlsFile)
        {
            BackendServer s = new BackendServer(baseUrl, controlsFile);
            s.listener.Start();
            s.thread = new Thread(s.Serve) { IsBackground = true, Name = "backend" };
            s.thread.Start();
            Console.WriteLine("[backend] listening on " + s.baseUrl);
            return s;
        }

        public void Dispose()
        {
            try { listener.Stop(); listener.Close(); }
            catch (ObjectDisposedException) { }
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (InvalidOperationException) { return; }
                try { Handle(ctx); }
                catch (Exception e)
                {
                    Console.WriteLine("[backend] error: " + e.Message);
                    Reply(ctx, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message));
                }
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            string body;
            using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
            Console.WriteLine("[backend] " + ctx.Request.HttpMethod + " " + path + (body.Length > 0 ? " " + body : ""));

            if (path.EndsWith("/controls"))
            {
                Reply(ctx, 200, "application/json", File.ReadAllBytes(controlsFile));
            }
            else if (path.StartsWith("/picture/"))
            {
                Reply(ctx, 200, "image/png", Picture);
            }
            else if (path == "/api/submitScore")
            {
                JObject s = JObject.Parse(body);
                string key = (string)s["packageName"] + "/" + (string)s["id"];
                lock (scores) scores[key] = s;
                Json(ctx, new JObject { ["status"] = "ok" });
            }
            else if (path == "/api/getGlobalLeaderboard")
            {
                JObject q = JObject.Parse(body);
                Json(ctx, Board((string)q["packageName"], null));
            }
            else if (path == "/api/getFriendsLeaderboard")
            {
                JObject q = JObject.Parse(body);
                HashSet<string> ids = new HashSet<string>(((string)q["friendList"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                ids.Add((string)q["apId"] ?? "");
                Json(ctx, Board((string)q["packageName"], ids));
            }
            else
            {
                Reply(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("Not found"));
            }
        }

        /// <summary>{"result":[{id, packageName, point, name, picture, lan}]}, highest point first.</summary>
        JObject Board(string packageName, HashSet<string> only)
        {
            List<JObject> rows;
            lock (scores)
            {
                rows = scores.Values.Where(s => (string)s["packageName"] == packageName && (only == null || only.Contains((string)s["id"])))
                    .OrderByDescending(s => Point(s)).ToList();
            }
            JArray result = new JArray();
            foreach (JObject s in rows)
            {
                result.Add(new JObject
                {
                    ["id"] = s["id"], ["packageName"] = s["packageName"], ["point"] = Point(s), ["name"] = s["name"],
                    ["picture"] = baseUrl + "/picture/" + (string)s["id"], ["lan"] = s["lan"],
                });
            }
            return new JObject { ["result"] = result };
        }

        static long Point(JObject s)
        {
            double p;
            return double.TryParse((string)s["point"], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out p) ? (long)p : 0;
        }

        static void Json(HttpListenerContext ctx, JObject o)
        {
            Reply(ctx, 200, "application/json", Encoding.UTF8.GetBytes(o.ToString(Formatting.None)));
        }

        static void Reply(HttpListenerContext ctx, int status, string type, byte[] data)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.OutputStream.Close();
        }
    }

    public static class Program
    {
        /// <summary>Serves on $GAME_BACKEND_URL (default http://127.0.0.1:5000) until stopped; an argument
        /// names another controls file.</summary>
        public static void Main(string[] args)
        {
            string url = Environment.GetEnvironmentVariable("GAME_BACKEND_URL") ?? "http://127.0.0.1:5000";
            string controls = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "controls.json");
            using (BackendServer.Start(url, controls))
            {
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
