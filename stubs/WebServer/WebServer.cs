// Stand-in for the game's web server (api.example): serves the server time and the daily words on 127.0.0.1, as an HTTP proxy.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class WebServer {
	public static string[] words = { "ROBOT", "COINS", "JUMP", "SLIDE", "DAILY" };
	static readonly object gate = new object();
	static TcpListener listener;
	static int port;

	// Listens on 127.0.0.1 (the same port again after a Stop, so the proxy setting stays right) and returns the proxy URL.
	public static string Start() {
		lock (gate) {
			if (listener == null) {
				TcpListener l = new TcpListener(IPAddress.Loopback, port);
				l.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
				l.Start();
				port = ((IPEndPoint)l.LocalEndpoint).Port;
				listener = l;
				new Thread(() => Serve(l)) { IsBackground = true, Name = "WebServer" }.Start();
			}
			return "http://127.0.0.1:" + port;
		}
	}

	// Closes the listener: connections are refused, as when the server does not answer.
	public static void Stop() {
		lock (gate) {
			if (listener != null) listener.Stop();
			listener = null;
		}
	}

	// Starts the server if needed and points http and https requests of this process (and its children) at it.
	public static void Use() {
		string url = Start();
		foreach (string name in new[] { "http_proxy", "https_proxy", "HTTP_PROXY", "HTTPS_PROXY" }) Environment.SetEnvironmentVariable(name, url);
		HttpClient.DefaultProxy = new WebProxy(url);
	}

	static void Serve(TcpListener l) {
		try {
			while (true) {
				TcpClient c = l.AcceptTcpClient();
				new Thread(() => Answer(c)) { IsBackground = true }.Start();
			}
		} catch (SocketException) {
		} catch (ObjectDisposedException) {
		}
	}

	static void Answer(TcpClient c) {
		using (c) {
			try {
				NetworkStream s = c.GetStream();
				StreamReader r = new StreamReader(s, Encoding.ASCII);
				string[] request = (r.ReadLine() ?? "").Split(' ');
				while (!string.IsNullOrEmpty(r.ReadLine())) { }
				Uri uri;
				if (request.Length != 3 || request[0] == "CONNECT" || !Uri.TryCreate(request[1], UriKind.Absolute, out uri) || uri.Scheme != "http") {
					Reply(s, "502 Bad Gateway", "");
				} else if (uri.Host == "api.example" && uri.AbsolutePath == "/SweetMania/webPLayer/timeNow.php") {
					Reply(s, "200 OK", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
				} else if (uri.Host == "api.example" && uri.AbsolutePath == "/SweetMania/webPLayer/words.txt") {
					Reply(s, "200 OK", string.Join("\n", words));
				} else if (uri.Host == "games.example" && uri.AbsolutePath == "/status/") {
					Reply(s, "200 OK", "OK");
				} else {
					Reply(s, "404 Not Found", "");
				}
			} catch (IOException) {
			}
		}
	}

	static void Reply(Stream s, string status, string body) {
		byte[] b = Encoding.UTF8.GetBytes(body);
		byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + b.Length + "\r\nConnection: close\r\n\r\n");
		s.Write(head, 0, head.Length);
		s.Write(b, 0, b.Length);
	}
}
