// Stand-in for the game's web server behind the page: serves the data folder as the page's own files and answers the
// game's endpoints (designs, profile, scores, cheat codes) from memory, in the signed shape the game's Web class reads;
// with a store file it starts from that file and writes its state there after each post.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

public class PageServer
{
	const string HashKey = "YOUR_HASH_KEY";

	readonly HttpListener listener = new HttpListener();
	readonly string root;
	public readonly string url;
	public Action<string> log = line => { };
	// A part of an address whose next request gets an empty reply.
	public string emptyOnce;

	// The signed-in user's state: designs by slot hash (null for an empty slot), finished missions as JSON text ("unlocked"),
	// the cheat table (code hash to cheat name) and the posted scores.
	public readonly JsonObject state;
	readonly string store;

	public PageServer(string root, string host, int port, string store = null)
	{
		this.root = root;
		this.store = store;
		state = JsonNode.Parse(File.ReadAllText(File.Exists(store) ? store : Path.Combine(root, "data", "web-server.json"))).AsObject();
		state["scores"] ??= new JsonArray();
		if (port == 0)
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
		}
		url = "http://" + host + ":" + port + "/";
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public static string Sign(string data)
	{
		return Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(data + HashKey)));
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext c = listener.GetContext();
			string path = c.Request.Url.AbsolutePath, query = c.Request.Url.Query;
			string module = path == "/index.php" ? HttpUtility.ParseQueryString(query)["module"] : null;
			string[] save = path.StartsWith("/api/save/") ? path.Split('/') : null;
			NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd());
			string data = form["data"];
			byte[] body = null;
			if (emptyOnce != null && (path + query).Contains(emptyOnce))
			{
				emptyOnce = null;
				body = new byte[0];
			}
			else if (data != null && form["signature"] != Sign(data))
				body = Encoding.UTF8.GetBytes("{\"code\": -1, \"message\": \"bad signature\"}");
			body = body ?? Answer(module, save, data, path);
			if (body == null)
				c.Response.StatusCode = 404;
			else
				c.Response.OutputStream.Write(body);
			c.Response.Close();
			if (module != null || save != null || body == null)
				log(c.Request.HttpMethod + " " + path + query + (data == null ? "" : " " + (data.Length > 80 ? data.Length + " chars" : data)) + " -> " + (body == null ? "404" : body.Length + " bytes"));
		}
	}

	byte[] Answer(string module, string[] save, string data, string path)
	{
		if (module == "jaeger_designs")
			return Reply(new JsonObject { ["designs"] = new JsonArray(state["designs"].AsObject().Select(d => (JsonNode)new JsonObject { ["hash"] = d.Key, ["data"] = d.Value?.DeepClone() }).ToArray()) });
		if (module == "user" && data == null)
			return Reply(new JsonObject { ["unlocked"] = state["unlocked"].DeepClone() });
		if (module == "user")
			state["unlocked"] = (string)JsonNode.Parse(data)["unlocked"];
		else if (module == "game" && data != null)
			state["scores"].AsArray().Add(JsonNode.Parse(data));
		else if (module == "talvavan_codes")
			return Reply(state["codes"]);
		else if (save != null && save.Length > 4 && data != null)
			state["designs"][save[4]] = JsonNode.Parse(data)["data"]?.DeepClone();
		else
		{
			string file = Path.Combine(root, Uri.UnescapeDataString(path.TrimStart('/')));
			return File.Exists(file) ? File.ReadAllBytes(file) : null;
		}
		if (store != null)
			File.WriteAllText(store, state.ToJsonString());
		return Reply(null);
	}

	// {"code": 1} for a success without data; otherwise the data as JSON text with its signature.
	static byte[] Reply(JsonNode data)
	{
		JsonObject r = new JsonObject { ["code"] = 1 };
		if (data != null)
		{
			string text = data.ToJsonString();
			r["data"] = text;
			r["signature"] = Sign(text);
		}
		return Encoding.UTF8.GetBytes(r.ToJsonString());
	}
}
