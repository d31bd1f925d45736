// Stand-in for the game's server and image host: the ranking endpoints and the files the game fetches, kept in memory on a loopback port.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace GameServerStandIn {
	/// <summary>
	/// Serves /.../ranking/insert, /.../ranking/list and, for any other path, a file of the data
	/// folder by the path below the app's folder (/more/app/DialogJP.txt -> data/DialogJP.txt).
	/// </summary>
	public class GameServer {
		public const int RANKING_MAX = 100;
		public const string TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

		private readonly int port;
		private readonly List<Entry> entries = new List<Entry>();
		private HttpListener listener;
		private Thread thread;

		public string Url {
			get {
				return "http://127.0.0.1:" + port;
			}
		}

		/// <summary>
		/// Folder the files are served from: data/ next to the running assembly.
		/// </summary>
		public string DataFolder = Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "data");

		private class Entry {
			public string name;
			public string country;
			public int point;
			public DateTime time;
		}

		/// <summary>
		/// port 0 picks a free loopback port.
		/// </summary>
		public GameServer(int port) {
			if(port == 0) {
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			this.port = port;
		}

		public void Start() {
			listener = new HttpListener();
			listener.Prefixes.Add(Url + "/");
			listener.Start();
			thread = new Thread(Listen);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop() {
			if(listener == null) {
				return;
			}
			listener.Close();
			listener = null;
			thread.Join(1000);
		}

		/// <summary>
		/// Keeps one score.
		/// </summary>
		public void Insert(string name, string country, int point, DateTime time) {
			lock(entries) {
				entries.Add(new Entry { name = name, country = country, point = point, time = time });
			}
		}

		private void Listen() {
			HttpListener current = listener;
			while(current != null && current.IsListening) {
				HttpListenerContext context;
				try {
					context = current.GetContext();
				}
				catch(Exception) {
					return;
				}
				try {
					Handle(context);
				}
				catch(Exception e) {
					Console.Error.WriteLine("GameServer: " + e.Message);
					context.Response.StatusCode = 500;
				}
				finally {
					context.Response.Close();
				}
			}
		}

		private void Handle(HttpListenerContext context) {
			string path = context.Request.Url.AbsolutePath;
			if(path.EndsWith("/ranking/insert")) {
				Dictionary<string, string> form = ReadForm(context.Request);
				int point;
				if(!form.ContainsKey("user_name") || !form.ContainsKey("user_point") || !int.TryParse(form["user_point"], out point)) {
					Answer(context, 400, "{\"result\":\"error\"}", "application/json");
					return;
				}
				string country;
				form.TryGetValue("country_code", out country);
				Insert(form["user_name"], country ?? string.Empty, point, DateTime.Now);
				Answer(context, 200, "{\"result\":\"ok\"}", "application/json");
			}
			else if(path.EndsWith("/ranking/list")) {
				string category;
				ReadForm(context.Request).TryGetValue("category", out category);
				List<Entry> list = List(category);
				if(list == null) {
					Answer(context, 400, "{\"result\":\"error\"}", "application/json");
					return;
				}
				var rank = list.Select(entry => new {
					userName = entry.name,
					userPoint = entry.point,
					countryCode = entry.country,
					insertTime = entry.time.ToString(TIME_FORMAT, CultureInfo.InvariantCulture)
				});
				Answer(context, 200, JsonConvert.SerializeObject(new { list_rank = rank }), "application/json");
			}
			else {
				SendFile(context, path);
			}
		}

		/// <summary>
		/// The entries of the period (today, weekly, monthly, all), points high first, at most
		/// RANKING_MAX; null for an unknown period.
		/// </summary>
		private List<Entry> List(string category) {
			DateTime now = DateTime.Now;
			Func<Entry, bool> inPeriod;
			switch(category) {
				case "today":
					inPeriod = entry => entry.time.Date == now.Date;
					break;
				case "weekly":
					inPeriod = entry => entry.time > now.AddDays(-7);
					break;
				case "monthly":
					inPeriod = entry => entry.time > now.AddMonths(-1);
					break;
				case "all":
					inPeriod = entry => true;
					break;
				default:
					return null;
			}
			lock(entries) {
				return entries.Where(inPeriod).OrderByDescending(entry => entry.point).ThenBy(entry => entry.time).Take(RANKING_MAX).ToList();
			}
		}

		/// <summary>
		/// The file named by the path without its first two segments (the folder and the app).
		/// </summary>
		private void SendFile(HttpListenerContext context, string path) {
			string[] segments = path.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
			if(segments.Length <= 2) {
				Answer(context, 404, "not found", "text/plain");
				return;
			}
			string file = Path.Combine(DataFolder, Path.Combine(segments.Skip(2).ToArray()));
			if(!File.Exists(file)) {
				Answer(context, 404, "not found", "text/plain");
				return;
			}
			string type = file.EndsWith(".png") ? "image/png" : file.EndsWith(".txt") ? "text/plain; charset=utf-8" : "application/octet-stream";
			Answer(context, 200, File.ReadAllBytes(file), type);
		}

		private static Dictionary<string, string> ReadForm(HttpListenerRequest request) {
			Dictionary<string, string> form = new Dictionary<string, string>();
			if(!request.HasEntityBody) {
				return form;
			}
			string body;
			using(StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8)) {
				body = reader.ReadToEnd();
			}
			foreach(string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
				int equal = pair.IndexOf('=');
				string key = equal < 0 ? pair : pair.Substring(0, equal);
				string value = equal < 0 ? string.Empty : pair.Substring(equal + 1);
				form[Decode(key)] = Decode(value);
			}
			return form;
		}

		private static string Decode(string value) {
			return Uri.UnescapeDataString(value.Replace('+', ' '));
		}

		private static void Answer(HttpListenerContext context, int status, string text, string type) {
			Answer(context, status, Encoding.UTF8.GetBytes(text), type);
		}

		private static void Answer(HttpListenerContext context, int status, byte[] body, string type) {
			context.Response.StatusCode = status;
			context.Response.ContentType = type;
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
		}
	}
}
