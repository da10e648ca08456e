// Stand-in for the web servers the game fetches from, on 127.0.0.1: the high-score board
// (/dreamlo.com/lb/<key>/add-pipe/<name>/<score> keeps that name's best and answers the board,
// /dreamlo.com/lb/<code>/pipe answers it as name|score lines, best first), and any other path
// served from <folder>/<host>/<path> (ad list, pictures), 404 when absent.
// Usage: WebStub PORT FOLDER
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

static class WebStub
{
	static readonly Dictionary<string, int> board = new Dictionary<string, int> ();

	static void Main (string[] args)
	{
		int port = args.Length > 0 ? int.Parse (args [0]) : 8080;
		string folder = args.Length > 1 ? args [1] : "webroot";
		HttpListener listener = new HttpListener ();
		listener.Prefixes.Add ("http://127.0.0.1:" + port + "/");
		listener.Start ();
		Console.WriteLine ("WebStub on 127.0.0.1:" + port + ", serving " + Path.GetFullPath (folder));
		while (true) {
			HttpListenerContext ctx = listener.GetContext ();
			try {
				Answer (ctx, folder);
			} catch (Exception e) {
				Console.Error.WriteLine (e.Message);
			}
			ctx.Response.Close ();
		}
	}

	static void Answer (HttpListenerContext ctx, string folder)
	{
		string[] parts = ctx.Request.Url.AbsolutePath.Trim ('/').Split ('/');
		byte[] body;
		if (parts.Length >= 4 && parts [0] == "dreamlo.com" && parts [1] == "lb" && (parts [3] == "pipe" || parts [3] == "add-pipe")) {
			lock (board) {
				int score;
				if (parts [3] == "add-pipe" && parts.Length == 6 && int.TryParse (parts [5], out score)) {
					string name = WebUtility.UrlDecode (parts [4]);
					int old;
					if (!board.TryGetValue (name, out old) || score > old) {
						board [name] = score;
					}
				}
				body = Encoding.UTF8.GetBytes (string.Concat (board.OrderByDescending (e => e.Value).Select (e => e.Key + "|" + e.Value + "\n")));
			}
		} else {
			string file = Path.GetFullPath (Path.Combine (folder, Uri.UnescapeDataString (ctx.Request.Url.AbsolutePath.TrimStart ('/'))));
			if (!file.StartsWith (Path.GetFullPath (folder)) || !File.Exists (file)) {
				ctx.Response.StatusCode = 404;
				return;
			}
			body = File.ReadAllBytes (file);
		}
		ctx.Response.OutputStream.Write (body, 0, body.Length);
	}
}
