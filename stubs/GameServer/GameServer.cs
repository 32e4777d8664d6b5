// Stand-in for the game's own server (the scripts under the top folder of the fixed address in the
// code): a small HTTP server on 127.0.0.1 for the WWW stand-in (point GAME_SERVER_URL at it). It
// routes on what follows that folder, whatever its name, and answers
//   android/version.txt, ios/version.txt   the version a setting names (404 when none is named)
//   networkcheck_get.php                   808052210, the number GameController.NetworkCheck expects
//   capturemaprank_submit.php              keeps the posted entry (one per player id, checksum checked)
//   capturemapfindenemy_get.php            four kept entries nearest the poster's level, not his own
//   capturemapattacker_get.php             kept entries by attack score, best first (countryid -1: all)
//   capturemapdefender_get.php             kept entries by defence power, best first
//   capturemapattackermyrank_get.php       the rank that myscore would have in that list
//   capturemapdefendermyrank_get.php       the same for defence power
// Lists use the layout CaptureViewRankHandler.InitRankData parses: one entry per ";"-ended row of
// id,name,defensepower,attackscore,ceoid,countryid,level,4 team ids,4 team levels,bosslevel,
// 4 equipment ids, and a closing line break (the parser drops the last piece after the final ";").
// Entries live in memory, and in a data file of such rows when one is named (read at start,
// rewritten on each submit), which also seeds rivals.
// Run: dotnet run --project stubs/GameServer -- [--port N] [--version X.Y.Z] [--data FILE]
// (or GAME_SERVER_PORT, GAME_SERVER_VERSION, GAME_SERVER_DATA; port 8080 by default).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

public class GameServer
{
	/// <summary>The key the game mixes into a rank submit's checksum.</summary>
	public const string SecretKey = "YOUR_SECRET_KEY";
	public const string NetworkCheckAnswer = "808052210";
	public const int RivalCount = 4;
	public const int RankListSize = 50;

	/// <summary>The version served as version.txt; null answers 404.</summary>
	public string version;
	/// <summary>The file the entries are kept in; null keeps them in memory only.</summary>
	public string dataFile;

	class Entry
	{
		public long id, attackScore;
		public string name;
		public int defensePower, icon, countryId, level, bossLevel;
		public int[] teamIds, teamLevels, equipmentIds;

		public string Row()
		{
			return string.Join(",", new object[] { id, name, defensePower, attackScore, icon, countryId, level }
				.Concat(teamIds.Cast<object>()).Concat(teamLevels.Cast<object>()).Concat(new object[] { bossLevel })
				.Concat(equipmentIds.Cast<object>()).Select(o => Convert.ToString(o, CultureInfo.InvariantCulture))) + ";";
		}
	}

	readonly Dictionary<long, Entry> entries = new Dictionary<long, Entry>();
	HttpListener listener;

	public int port { get; private set; }
	public string url { get { return "http://127.0.0.1:" + port; } }

	/// <summary>Listens on 127.0.0.1:in_port (0 picks a free port) and answers on background tasks.</summary>
	public void Start(int in_port)
	{
		if (dataFile != null && File.Exists(dataFile))
			foreach (string row in File.ReadAllText(dataFile).Split(';'))
			{
				Entry e = ParseRow(row.Trim());
				if (e != null) entries[e.id] = e;
			}
		if (in_port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			in_port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		port = in_port;
		listener = new HttpListener();
		listener.Prefixes.Add(url + "/");
		listener.Start();
		Task.Run(Loop);
	}

	public void Stop()
	{
		HttpListener l = listener;
		listener = null;
		if (l != null) l.Close();
	}

	async Task Loop()
	{
		HttpListener l = listener;
		while (l != null && l.IsListening)
		{
			HttpListenerContext context;
			try { context = await l.GetContextAsync().ConfigureAwait(false); }
			catch (Exception) { return; }
			_ = Task.Run(() => Answer(context));
		}
	}

	void Answer(HttpListenerContext context)
	{
		int status = 200;
		string body;
		try
		{
			NameValueCollection form = HttpUtility.ParseQueryString(context.Request.Url.Query);
			if (context.Request.HasEntityBody)
				using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
					form.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
			body = Handle(context.Request.Url.AbsolutePath, form, out status);
		}
		catch (Exception e)
		{
			status = 500;
			body = e.Message;
		}
		byte[] data = Encoding.UTF8.GetBytes(body);
		context.Response.StatusCode = status;
		context.Response.ContentType = "text/plain; charset=utf-8";
		context.Response.ContentLength64 = data.Length;
		context.Response.OutputStream.Write(data, 0, data.Length);
		context.Response.Close();
	}

	string Handle(string in_path, NameValueCollection in_form, out int status)
	{
		status = 200;
		int folderEnd = in_path.IndexOf('/', 1);
		lock (entries)
		{
			switch (folderEnd < 0 ? "" : in_path.Substring(folderEnd + 1))
			{
				case "android/version.txt":
				case "ios/version.txt":
					if (version != null) return version + "\n";
					break;
				case "networkcheck_get.php":
					return NetworkCheckAnswer;
				case "capturemaprank_submit.php":
					return Submit(in_form, out status);
				case "capturemapfindenemy_get.php":
					long me = Long(in_form["playerid"]);
					int level = (int)Long(in_form["level"]);
					return Rows(entries.Values.Where(e => e.id != me)
						.OrderBy(e => Math.Abs(e.level - level)).ThenBy(e => e.id).Take(RivalCount));
				case "capturemapattacker_get.php":
					return Rows(InCountry(in_form).OrderByDescending(e => e.attackScore).ThenBy(e => e.id).Take(RankListSize));
				case "capturemapdefender_get.php":
					return Rows(InCountry(in_form).OrderByDescending(e => e.defensePower).ThenBy(e => e.id).Take(RankListSize));
				case "capturemapattackermyrank_get.php":
					long attack = Long(in_form["myscore"]);
					return (InCountry(in_form).Count(e => e.attackScore > attack) + 1) + "\n";
				case "capturemapdefendermyrank_get.php":
					long dp = Long(in_form["myscore"]);
					return (InCountry(in_form).Count(e => e.defensePower > dp) + 1) + "\n";
			}
		}
		status = 404;
		return "Not Found";
	}

	IEnumerable<Entry> InCountry(NameValueCollection in_form)
	{
		long country = Long(in_form["countryid"] ?? "-1");
		return entries.Values.Where(e => country < 0 || e.countryId == country);
	}

	static string Rows(IEnumerable<Entry> in_entries)
	{
		return string.Concat(in_entries.Select(e => e.Row())) + "\n";
	}

	string Submit(NameValueCollection f, out int status)
	{
		string[] keys = { "id", "name", "defensepower", "attackscore", "ceoid", "countryid", "level", "teamids", "teamlevels", "bosslevel", "equipmentids" };
		Entry e = ParseRow(string.Join(",", keys.Select(k => k == "name" ? Clean(f[k]) : f[k] ?? "")));
		if (e == null)
		{
			status = 400;
			return "Bad entry";
		}
		if (f["value"] != Md5((e.defensePower + e.attackScore) + SecretKey + f["id"]))
		{
			status = 403;
			return "Bad checksum";
		}
		entries[e.id] = e;
		if (dataFile != null)
			File.WriteAllText(dataFile, string.Join("\n", entries.Values.Select(x => x.Row())) + "\n");
		status = 200;
		return "OK";
	}

	/// <summary>An entry from a row of 20 fields (the ";" left off), or null if it doesn't parse.</summary>
	static Entry ParseRow(string in_row)
	{
		string[] p = in_row.TrimEnd(';').Split(',');
		long[] n = new long[p.Length];
		if (p.Length != 20 || p[1].Length == 0) return null;
		for (int i = 0; i < p.Length; i++)
			if (i != 1 && !long.TryParse(p[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out n[i])) return null;
		Func<int, int[]> four = s => n.Skip(s).Take(4).Select(x => (int)x).ToArray();
		return new Entry
		{
			id = n[0], name = p[1], defensePower = (int)n[2], attackScore = n[3], icon = (int)n[4],
			countryId = (int)n[5], level = (int)n[6], teamIds = four(7), teamLevels = four(11),
			bossLevel = (int)n[15], equipmentIds = four(16),
		};
	}

	/// <summary>A name without the separators of the row layout.</summary>
	static string Clean(string in_name)
	{
		return new string((in_name ?? "").Where(c => c != ',' && c != ';' && !char.IsControl(c)).ToArray());
	}

	static long Long(string in_text)
	{
		long v;
		return long.TryParse(in_text, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
	}

	static string Md5(string in_text)
	{
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(in_text))).ToLowerInvariant();
	}

	public static void Main(string[] args)
	{
		GameServer server = new GameServer
		{
			version = Setting(args, "--version", "GAME_SERVER_VERSION"),
			dataFile = Setting(args, "--data", "GAME_SERVER_DATA"),
		};
		server.Start(int.Parse(Setting(args, "--port", "GAME_SERVER_PORT") ?? "8080", CultureInfo.InvariantCulture));
		Console.WriteLine("Game server on " + server.url + " (version " + (server.version ?? "none") + "); Ctrl+C stops it.");
		ManualResetEventSlim stop = new ManualResetEventSlim();
		Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
		stop.Wait();
		server.Stop();
	}

	static string Setting(string[] args, string in_name, string in_variable)
	{
		int i = Array.IndexOf(args, in_name);
		if (i >= 0 && i + 1 < args.Length) return args[i + 1];
		string v = Environment.GetEnvironmentVariable(in_variable);
		return string.IsNullOrEmpty(v) ? null : v;
	}
}
