// Stands in for the game's web server behind TestAddTypeNum (checkUpdate.php, addTypeNum.php), on loopback.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public static class GameServer
{
	public static string version = Environment.GetEnvironmentVariable("TANKGAME_VERSION") ?? "1";
	public static List<string> uploads = new List<string>();
	static HttpListener listener;

	public static void Start()
	{
		if (listener != null) return;
		Uri u = new Uri(UnityEngine.WWW.Server());
		HttpListener l = new HttpListener();
		l.Prefixes.Add("http://127.0.0.1:" + u.Port + "/");
		try { l.Start(); }
		catch (Exception) { l.Close(); return; }
		listener = l;
		Task.Run(() => Serve(l));
	}

	public static void Stop()
	{
		if (listener == null) return;
		listener.Close();
		listener = null;
	}

	static async Task Serve(HttpListener l)
	{
		while (l.IsListening)
		{
			HttpListenerContext c;
			try { c = await l.GetContextAsync(); }
			catch (Exception) { return; }
			string path = c.Request.Url.AbsolutePath, answer = null;
			if (path == "/checkUpdate.php") answer = version;
			else if (path == "/addTypeNum.php" && c.Request.HttpMethod == "POST")
			{
				string body = new StreamReader(c.Request.InputStream).ReadToEnd();
				foreach (string pair in body.Split('&'))
				{
					string[] kv = pair.Split('=');
					if (kv.Length == 2 && WebUtility.UrlDecode(kv[0]) == "uploadType")
						lock (uploads) uploads.Add(WebUtility.UrlDecode(kv[1]));
				}
				answer = "ok";
			}
			byte[] b = Encoding.UTF8.GetBytes(answer ?? "not found");
			c.Response.StatusCode = answer == null ? 404 : 200;
			c.Response.ContentLength64 = b.Length;
			c.Response.OutputStream.Write(b, 0, b.Length);
			c.Response.Close();
		}
	}
}
