// Part of the stand-in for the Unity engine: WWW (file:// and http(s):// fetched on a background task) and WWWForm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly StringBuilder _data = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (_data.Length > 0)
				_data.Append('&');
			_data.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? string.Empty));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}

		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(_data.ToString()); }
		}

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
	}

	public sealed class WWW : IDisposable, IAwaitable
	{
		static readonly HttpClient s_http = new HttpClient();

		readonly CancellationTokenSource _cancel = new CancellationTokenSource();
		static readonly List<WWW> s_fetching = new List<WWW>();
		volatile bool _fetched;
		volatile bool _done;
		volatile float _progress;
		byte[] _bytes;
		string _error;
		AssetBundle _assetBundle;
		bool _assetBundleMade;

		public WWW(string url) : this(url, (byte[])null, null)
		{
		}

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers)
		{
		}

		public WWW(string url, byte[] postData) : this(url, postData, null)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			lock (s_fetching)
				s_fetching.Add(this);
			Task.Run(() => Fetch(url, postData, headers));
		}

		public string url { get; private set; }

		public bool isDone
		{
			get { return _done; }
		}

		bool IAwaitable.Done
		{
			get { return _done; }
		}

		public float progress
		{
			get { return _progress; }
		}

		// Null when the fetch worked.
		public string error
		{
			get { return _done ? _error : null; }
		}

		public byte[] bytes
		{
			get
			{
				Ready();
				return _bytes ?? new byte[0];
			}
		}

		public string text
		{
			get
			{
				byte[] b = bytes;
				using (StreamReader reader = new StreamReader(new MemoryStream(b), Encoding.UTF8, true))
					return reader.ReadToEnd();
			}
		}

		// A new texture from the fetched image each time; not an image: Unity's small 8x8 texture.
		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(2, 2);
				if (!t.LoadImage(bytes))
					t = new Texture2D(8, 8);
				return t;
			}
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (!_assetBundleMade)
				{
					_assetBundleMade = true;
					byte[] b = bytes;
					_assetBundle = b.Length == 0 ? null : AssetBundle.FromBytes(b);
					if (_assetBundle == null)
						Debug.LogError("The asset bundle '" + url + "' can't be loaded because it is not a valid asset bundle.");
				}
				return _assetBundle;
			}
		}

		public void Dispose()
		{
			_cancel.Cancel();
		}

		public static string UnEscapeURL(string s)
		{
			return Uri.UnescapeDataString(s.Replace('+', ' '));
		}

		void Ready()
		{
			if (!_done)
				throw new UnityException("WWW is not ready downloading yet");
		}

		async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					string path = Uri.UnescapeDataString(url.Substring(7));
					while (path.StartsWith("//"))
						path = path.Substring(1);
					if (File.Exists(path))
						_bytes = File.ReadAllBytes(path);
					else
						_error = "Couldn't open file " + path;
				}
				else
				{
					HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
					if (postData != null)
					{
						request.Content = new ByteArrayContent(postData);
						request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					}
					if (headers != null)
						foreach (KeyValuePair<string, string> h in headers)
							if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
							{
								request.Content.Headers.Remove(h.Key);
								request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
							}
					using (HttpResponseMessage response = await s_http.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, _cancel.Token))
					{
						long? length = response.Content.Headers.ContentLength;
						using (Stream s = await response.Content.ReadAsStreamAsync(_cancel.Token))
						using (MemoryStream m = new MemoryStream())
						{
							byte[] buffer = new byte[16384];
							int n;
							while ((n = await s.ReadAsync(buffer, 0, buffer.Length, _cancel.Token)) > 0)
							{
								m.Write(buffer, 0, n);
								if (length > 0)
									_progress = Math.Min(1f, (float)m.Length / length.Value);
							}
							_bytes = m.ToArray();
						}
						if (!response.IsSuccessStatusCode)
							_error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				_error = e is OperationCanceledException ? "Aborted" : e.Message;
			}
			_fetched = true;
		}

		// At the start of each frame, as in Unity, the fetches finished since the last frame are done: isDone and
		// progress change between frames only.
		internal static void PublishFetched()
		{
			lock (s_fetching)
				s_fetching.RemoveAll(www =>
				{
					if (!www._fetched)
						return false;
					www._progress = 1f;
					www._done = true;
					return true;
				});
		}
	}
}
