// Part of the stand-in for the game's server: its web addresses over HTTP on 127.0.0.1:8080 (the settings' URL_* in the
// Lua data, and the LINE stand-in's CDN): the customer centre's POST a plain page naming the posted user, an image
// under /png/ a blank one (the art is not here), any other page a plain page; each request logged.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

static partial class GameServer
{
	const string WEB_ADDRESS = "http://127.0.0.1:8080/";
	// A blank 1x1 PNG.
	static readonly byte[] BLANK_PNG = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

	static void ServeWeb()
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(WEB_ADDRESS);
		listener.Start();
		Log("web", "listening on " + WEB_ADDRESS);
		Thread thread = new Thread(() =>
		{
			while (true)
				Answer(listener.GetContext());
		});
		thread.IsBackground = true;
		thread.Start();
	}

	static void Answer(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		string strForm = new StreamReader(request.InputStream).ReadToEnd();
		string strPath = request.Url.AbsolutePath;
		string strAnswer;
		byte[] abyBody;
		if (strPath.StartsWith("/png/"))
		{
			context.Response.ContentType = "image/png";
			abyBody = BLANK_PNG;
			strAnswer = "a blank image";
		}
		else
		{
			// The customer centre posts the account: its page names the user.
			string strUser = null;
			foreach (string strPair in strForm.Split('&'))
				if (strPair.StartsWith("userID="))
					strUser = WebUtility.UrlDecode(strPair.Substring(7));
			strAnswer = strUser == null ? "a plain page" : "a page for " + strUser;
			context.Response.ContentType = "text/html; charset=utf-8";
			abyBody = Encoding.UTF8.GetBytes("<html><body>" + WebUtility.HtmlEncode(strPath + (strUser == null ? string.Empty : ": " + strUser)) + "</body></html>");
		}
		context.Response.OutputStream.Write(abyBody, 0, abyBody.Length);
		context.Response.Close();
		Log("web", "<- " + request.HttpMethod + " " + request.Url.PathAndQuery + (strForm.Length == 0 ? string.Empty : " (" + strForm + ")") + ": " + strAnswer);
	}
}
