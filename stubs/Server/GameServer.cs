// Stand-in for the game's web servers (settings XML, tweet text, start/clear/hint logs, the
// questionnaire and the member check). It listens on 127.0.0.1 only; the game reaches it through
// the http_proxy setting, so the URLs the scripts name arrive here unchanged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using UnityEngine;

public sealed class GameServer : IDisposable
{
	public sealed class Request
	{
		public string Method, Url, Body;
		public string Field(string name) { return HttpUtility.ParseQueryString(Body ?? string.Empty)[name]; }
	}

	private readonly TcpListener listener;
	private readonly Thread thread;
	public readonly List<Request> Requests = new List<Request>();
	public int Port { get; private set; }
	/// <summary>The value for http_proxy.</summary>
	public string Proxy { get { return "http://127.0.0.1:" + Port; } }

	public GameServer()
	{
		listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		thread = new Thread(Serve) { IsBackground = true };
		thread.Start();
	}

	public void Dispose() { listener.Stop(); }

	private void Serve()
	{
		while (true)
		{
			TcpClient client;
			try { client = listener.AcceptTcpClient(); }
			catch (Exception) { return; }
			using (client)
			{
				try { Handle(client.GetStream()); }
				catch (IOException) { }
			}
		}
	}

	private void Handle(NetworkStream stream)
	{
		var head = new StringBuilder();
		while (!head.ToString().EndsWith("\r\n\r\n"))
		{
			int b = stream.ReadByte();
			if (b < 0) { return; }
			head.Append((char)b);
		}
		string[] lines = head.ToString().Split("\r\n");
		string[] first = lines[0].Split(' ');
		int length = 0;
		foreach (string line in lines)
		{
			if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) { length = int.Parse(line.Substring(15).Trim()); }
		}
		byte[] body = new byte[length];
		for (int read = 0; read < length;) { read += stream.Read(body, read, length - read); }
		var request = new Request { Method = first[0], Url = first[1], Body = Encoding.UTF8.GetString(body) };
		lock (Requests) { Requests.Add(request); }
		Engine.Print("[server] " + request.Method + " " + request.Url + (length > 0 ? " " + HttpUtility.UrlDecode(request.Body) : string.Empty));

		string answer = Answer(request, out int status);
		byte[] content = Encoding.UTF8.GetBytes(answer);
		string header = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
		stream.Write(Encoding.ASCII.GetBytes(header));
		stream.Write(content);
	}

	private static string Answer(Request request, out int status)
	{
		status = 200;
		string path = new Uri(request.Url).AbsolutePath;
		if (path.EndsWith("/init_and.php")) { return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Server", "settings.xml")); }
		if (path.EndsWith("/twitter/str_a.php")) { return "脱獄に挑戦中！ " + (request.Field("point") ?? "0") + "ポイント #脱出ゲーム"; }
		if (path.EndsWith(".php")) { return "OK"; }
		status = 404;
		return "not found";
	}
}
