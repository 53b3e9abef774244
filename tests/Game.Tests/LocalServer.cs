using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>A server on this machine that the game's requests are pointed at (WWW.Redirect).
/// It answers each path from the given function (null: 404) and keeps what was posted.</summary>
sealed class LocalServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	public readonly List<string> Requests = new List<string>();

	public LocalServer(Func<string, string> answer)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		listener.Prefixes.Add(url + "/");
		listener.Start();
		WWW.Redirect = url;
		Task.Run(() =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext c;
				try { c = listener.GetContext(); } catch (Exception) { return; }
				string path = c.Request.Url.AbsolutePath;
				lock (Requests) Requests.Add(path + " " + new StreamReader(c.Request.InputStream).ReadToEnd());
				string body = answer(path);
				c.Response.StatusCode = body == null ? 404 : 200;
				byte[] bytes = System.Text.Encoding.UTF8.GetBytes(body ?? "");
				c.Response.OutputStream.Write(bytes, 0, bytes.Length);
				c.Response.Close();
			}
		});
	}

	public void Dispose()
	{
		listener.Stop();
		WWW.Redirect = null;
	}
}
