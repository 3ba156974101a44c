using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// Plays a web server the game asks (the image CDN, the notice and customer-centre pages) on
/// 127.0.0.1: answers every request with the status and bytes set here, and keeps what was asked.
/// </summary>
public sealed class WebSide : IDisposable
{
	readonly HttpListener _listener = new HttpListener();
	public readonly string Url = "http://127.0.0.1:" + ServerSide.FreePort();
	public readonly ConcurrentQueue<(string page, string form)> Asked = new ConcurrentQueue<(string page, string form)>();
	public volatile int Status = 200;
	public byte[] Answer = Encoding.UTF8.GetBytes("<html>page</html>");

	public WebSide()
	{
		_listener.Prefixes.Add(Url + "/");
		_listener.Start();
		Task.Run(async () =>
		{
			while (true)
			{
				HttpListenerContext context = await _listener.GetContextAsync();
				Asked.Enqueue((context.Request.Url.PathAndQuery, new StreamReader(context.Request.InputStream).ReadToEnd()));
				context.Response.StatusCode = Status;
				context.Response.OutputStream.Write(Answer);
				context.Response.Close();
			}
		});
	}

	/// <summary>Steps frames until the game has asked for the n-th page; gives what it asked.</summary>
	public (string page, string form) Request(int n)
	{
		TestRun.Until(() => Asked.Count >= n);
		return Asked.ToArray()[n - 1];
	}

	public void Dispose()
	{
		_listener.Close();
	}
}
