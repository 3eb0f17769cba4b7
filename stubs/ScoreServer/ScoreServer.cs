// Stand-in for the game's score server: `dotnet run --project stubs/ScoreServer -- PORT FILE` listens
// on http://+:PORT/ and answers GET /gamestats/ntt_getall.php?version=V&v=N with FILE's records of
// version V, highest score first, each as "player,score,level;". FILE has one record a line:
// version,player,score,level. With http_proxy=http://127.0.0.1:PORT the game's own URL reaches it.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public static class ScoreServer {
	static void Main (string[] args) {
		Start(int.Parse(args[0]), args[1]);
		Console.WriteLine("Score server on port " + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener Start (int port, string file) {
		var listener = new HttpListener();
		listener.Prefixes.Add("http://+:" + port + "/");
		listener.Start();
		Serve(listener, file);
		return listener;
	}

	static async void Serve (HttpListener listener, string file) {
		while (true) {
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); } catch (Exception) { return; }
			var request = context.Request;
			if (request.Url.AbsolutePath != "/gamestats/ntt_getall.php") context.Response.StatusCode = 404;
			else context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(string.Concat(File.ReadLines(file)
				.Select(line => line.Split(','))
				.Where(record => record.Length == 4 && record[0] == request.QueryString["version"])
				.OrderByDescending(record => int.Parse(record[2]))
				.Select(record => record[1] + "," + record[2] + "," + record[3] + ";"))));
			context.Response.Close();
		}
	}
}
