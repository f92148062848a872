// Stand-in for the game's stats web service (http://stats.example/app/web_services/web_service.php), on loopback only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

// Takes the game's form posts, sent to it as an HTTP proxy (absolute URI) or directly, keeps each form and answers as text.
public class StatsServer
{
	const string service_path = "/app/web_services/web_service.php";
	static readonly string[] actions = { "new_user", "new_session", "tutorial_completed", "buyer_user" };

	TcpListener listener;
	List<Dictionary<string, string>> forms = new List<Dictionary<string, string>>();

	public int Port { get; private set; }

	// The forms received so far, in order (a copy).
	public List<Dictionary<string, string>> Forms { get { lock (forms) return new List<Dictionary<string, string>>(forms); } }

	// Port 0 picks a free port (see Port).
	public void Start(int port)
	{
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		new Thread(accept) { IsBackground = true }.Start();
	}

	public void Stop() { listener.Stop(); }

	void accept()
	{
		try {
			while (true) {
				TcpClient client = listener.AcceptTcpClient();
				ThreadPool.QueueUserWorkItem(_ => serve(client));
			}
		} catch (SocketException) { } catch (ObjectDisposedException) { }
	}

	void serve(TcpClient client)
	{
		using (client) {
			try {
				NetworkStream stream = client.GetStream();
				string[] request = readLine(stream).Split(' ');
				Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				for (string line = readLine(stream); line != ""; line = readLine(stream)) {
					int i = line.IndexOf(':');
					if (i > 0) headers[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
				}
				if (headers.TryGetValue("Expect", out string expect) && expect.ToLowerInvariant() == "100-continue") write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
				byte[] body = readBody(stream, headers);
				string status, answer;
				if (request.Length < 3 || !request[1].EndsWith(service_path)) { status = "404 Not Found"; answer = "not found"; }
				else if (request[0] != "POST") { status = "405 Method Not Allowed"; answer = "post a form"; }
				else answer = take(parseForm(Encoding.UTF8.GetString(body)), out status);
				byte[] content = Encoding.UTF8.GetBytes(answer);
				write(stream, "HTTP/1.1 " + status + "\r\nContent-Type: text/plain\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(content, 0, content.Length);
			} catch (IOException) { }
		}
	}

	// Keeps a form of a known action with its user id and answers "ok"; anything else is refused.
	string take(Dictionary<string, string> form, out string status)
	{
		form.TryGetValue("action", out string action);
		if (Array.IndexOf(actions, action) < 0 || !form.ContainsKey("id_user")) { status = "400 Bad Request"; return "error"; }
		lock (forms) forms.Add(form);
		Console.WriteLine("stats: " + string.Join(" ", form.Select(kv => kv.Key + "=" + kv.Value)));
		status = "200 OK";
		return "ok";
	}

	static Dictionary<string, string> parseForm(string body)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
			int i = pair.IndexOf('=');
			string key = i < 0 ? pair : pair.Substring(0, i), value = i < 0 ? "" : pair.Substring(i + 1);
			form[WebUtility.UrlDecode(key)] = WebUtility.UrlDecode(value);
		}
		return form;
	}

	static byte[] readBody(Stream stream, Dictionary<string, string> headers)
	{
		MemoryStream body = new MemoryStream();
		if (headers.TryGetValue("Transfer-Encoding", out string encoding) && encoding.ToLowerInvariant().Contains("chunked")) {
			for (int size; (size = Convert.ToInt32(readLine(stream).Split(';')[0].Trim(), 16)) > 0; readLine(stream)) copy(stream, body, size);
			while (readLine(stream) != "") { }
		} else if (headers.TryGetValue("Content-Length", out string length)) copy(stream, body, int.Parse(length));
		return body.ToArray();
	}

	static void copy(Stream from, Stream to, int count)
	{
		byte[] buffer = new byte[count];
		for (int read = 0, n; read < count; read += n) {
			if ((n = from.Read(buffer, read, count - read)) == 0) throw new IOException("connection closed");
		}
		to.Write(buffer, 0, count);
	}

	static string readLine(Stream stream)
	{
		StringBuilder line = new StringBuilder();
		for (int b; (b = stream.ReadByte()) != '\n'; ) {
			if (b < 0) throw new IOException("connection closed");
			if (b != '\r') line.Append((char)b);
		}
		return line.ToString();
	}

	static void write(Stream stream, string text)
	{
		byte[] bytes = Encoding.ASCII.GetBytes(text);
		stream.Write(bytes, 0, bytes.Length);
	}
}
