// Stand-in for the game's server (the PHP endpoints the game posts to). Not the real server: a small
// HTTP listener on 127.0.0.1 that answers each endpoint in the form the game's parsers read
// (key=value&key=value, a byte-order mark before the first key where the parser expects one), from
// what it is sent and what it keeps: player ids and their MIDs, scores, crystal reports, purchase
// checks, and bug reports with their zips in its data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public class GameServer
{
	const string Bom = "\uFEFF";
	readonly HttpListener listener = new HttpListener();
	readonly string dataFolder;
	readonly object gate = new object();

	/// <summary>The fields of Info.php's reply (si, tpb1.., chKak, massage, kupdtime ...), set by the options.</summary>
	public readonly Dictionary<string, string> Info = new Dictionary<string, string>
	{
		{ "si", "1" }, { "tpb1", "10" }, { "tpb2", "10" }, { "tpb3", "10" }, { "chKak", "0" }, { "movieMode", "1" },
	};
	/// <summary>Added to the clock, in seconds, for GetTIME.php and Info.php's time.</summary>
	public double ClockOffset;
	/// <summary>When true GetTIME.php answers with an empty body, as a server whose clock is not in use.</summary>
	public bool NoClock;
	/// <summary>When false every purchase check answers refused.</summary>
	public bool AcceptPurchases = true;

	public readonly Dictionary<string, long> Mids = new Dictionary<string, long>();
	public readonly List<Dictionary<string, string>> Received = new List<Dictionary<string, string>>();
	readonly HashSet<string> orders = new HashSet<string>();

	public GameServer(int port, string dataFolder)
	{
		this.dataFolder = dataFolder;
		Directory.CreateDirectory(dataFolder);
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
	}

	public void Start()
	{
		listener.Start();
		new Thread(() =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); } catch (Exception) { return; }
				try { Answer(ctx); } catch (Exception e) { Console.Error.WriteLine(e); ctx.Response.StatusCode = 500; ctx.Response.Close(); }
			}
		}) { IsBackground = true }.Start();
	}

	public void Stop() { listener.Stop(); }

	public double Now() { return Math.Floor(DateTimeOffset.UtcNow.ToUnixTimeSeconds() + ClockOffset); }

	void Answer(HttpListenerContext ctx)
	{
		string endpoint = ctx.Request.Url.AbsolutePath.Split('/').Last();
		var fields = ReadForm(ctx.Request, out byte[] zip);
		fields["endpoint"] = endpoint;
		string reply;
		lock (gate)
		{
			Received.Add(fields);
			reply = Reply(endpoint, fields, zip);
		}
		if (reply == null) { ctx.Response.StatusCode = 404; ctx.Response.Close(); return; }
		if (!fields.ContainsKey("s_key")) { ctx.Response.StatusCode = 403; reply = "no key"; }
		byte[] body = new UTF8Encoding(false).GetBytes(reply);
		ctx.Response.ContentType = "text/plain; charset=utf-8";
		ctx.Response.OutputStream.Write(body, 0, body.Length);
		ctx.Response.Close();
	}

	string Reply(string endpoint, Dictionary<string, string> f, byte[] zip)
	{
		switch (endpoint)
		{
			case "Info.php":
				return string.Join("&", Info.Select(p => p.Key + "=" + p.Value)) + "&time=" + Now();
			case "GetMID.php":
				string id = f.GetValueOrDefault("s_id", "");
				if (!Mids.TryGetValue(id, out long mid)) Mids[id] = mid = Mids.Count + 1;
				return Bom + "MID=" + mid;
			case "GetTIME.php":
				return NoClock ? "" : Bom + "time=" + Now();
			case "BuyCheckMID_android.php":
			case "BuyCheckMID_ios.php":
				// A receipt is good once: a repeated order is refused.
				bool ok = AcceptPurchases && f.ContainsKey("s_orderID") && orders.Add(f["s_orderID"]);
				return Bom + "ch=" + (ok ? 1 : 0);
			case "sendMail.php":
				string name = "report" + Received.Count(r => r["endpoint"] == "sendMail.php");
				File.WriteAllText(Path.Combine(dataFolder, name + ".txt"), f.GetValueOrDefault("subject", "") + "\n" + f.GetValueOrDefault("message", ""));
				if (zip != null) File.WriteAllBytes(Path.Combine(dataFolder, name + ".zip"), zip);
				return Bom + "ok=1";
			case "PlayerWrite.php":
			case "S1Write.php":
			case "CrystalInfoMID.php":
			case "PlayerMIDWrite.php":
				File.AppendAllText(Path.Combine(dataFolder, endpoint + ".log"), string.Join("&", f.Where(p => p.Key != "s_key").Select(p => p.Key + "=" + p.Value)) + "\n");
				return Bom + "ok=1";
			default:
				return null;
		}
	}

	static Dictionary<string, string> ReadForm(HttpListenerRequest r, out byte[] file)
	{
		file = null;
		var fields = new Dictionary<string, string>();
		byte[] body;
		using (var ms = new MemoryStream()) { r.InputStream.CopyTo(ms); body = ms.ToArray(); }
		string type = r.ContentType ?? "";
		if (type.StartsWith("multipart/form-data"))
		{
			string boundary = "--" + type.Split("boundary=")[1].Trim('"');
			string latin = Encoding.Latin1.GetString(body);
			foreach (string part in latin.Split(boundary).Skip(1))
			{
				int head = part.IndexOf("\r\n\r\n");
				if (head < 0) continue;
				string headers = part.Substring(0, head);
				string content = part.Substring(head + 4).TrimEnd('-').TrimEnd('\r', '\n');
				string fname = headers.Split("name=")[1].Split(';', '\r')[0].Trim('"');
				if (headers.Contains("filename=")) file = Encoding.Latin1.GetBytes(content);
				else fields[fname] = Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(content));
			}
		}
		else
		{
			foreach (string pair in Encoding.UTF8.GetString(body).Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('=', 2);
				fields[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
			}
		}
		return fields;
	}

	public static void Main(string[] args)
	{
		int port = 8080;
		string data = "server-data";
		bool accept = true, noClock = false;
		var info = new List<string>();
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--port") port = int.Parse(args[++i]);
			else if (args[i] == "--data") data = args[++i];
			else if (args[i] == "--info") info.Add(args[++i]);
			else if (args[i] == "--refuse-purchases") accept = false;
			else if (args[i] == "--no-clock") noClock = true;
			else { Console.Error.WriteLine("options: --port N --data DIR --info KEY=VALUE (Info.php reply field, repeatable) --refuse-purchases --no-clock"); Environment.Exit(2); }
		}
		var s = new GameServer(port, data) { AcceptPurchases = accept, NoClock = noClock };
		foreach (string kv in info) s.Info[kv.Split('=')[0]] = kv.Substring(kv.IndexOf('=') + 1);
		s.Start();
		Console.WriteLine("game-server stand-in on http://127.0.0.1:" + port + "/ (data in " + Path.GetFullPath(data) + ")");
		Thread.Sleep(Timeout.Infinite);
	}
}
