// Stand-in for Unity's WWW, WWWForm and AssetBundle: real HTTP through HttpClient; STANDIN_SERVER, when set, receives every
// request instead of the host the code names, keeping the path and query (engine stand-in).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> lFields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { lFields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public byte[] data { get { return new FormUrlEncodedContent(lFields).ReadAsByteArrayAsync().Result; } }
	}

	public class WWW : IDisposable
	{
		internal static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		static Dictionary<string, byte[]> dCache = new Dictionary<string, byte[]>();
		readonly Task tRequest;
		byte[] aBytes = new byte[0];
		string sError;
		AssetBundle abBundle;
		Texture2D txTexture;

		public string url { get; private set; }

		public WWW(string url) : this(url, (HttpContent)null, null) { }

		WWW(string url, HttpContent content, Dictionary<string, string> headers)
		{
			this.url = url;
			tRequest = Send(Route(url), content, headers);
		}

		// Where a request really goes: STANDIN_SERVER keeps the path and query of the URL the code names.
		public static string Route(string url)
		{
			string server = Environment.GetEnvironmentVariable("STANDIN_SERVER");
			if (string.IsNullOrEmpty(server) || !Uri.TryCreate(url, UriKind.Absolute, out Uri u) || (u.Scheme != "http" && u.Scheme != "https")) return url;
			return server.TrimEnd('/') + u.PathAndQuery;
		}

		async Task Send(string target, HttpContent content, Dictionary<string, string> headers)
		{
			try
			{
				HttpRequestMessage req = new HttpRequestMessage(content == null ? HttpMethod.Get : HttpMethod.Post, target) { Content = content };
				if (headers != null)
					foreach (var h in headers)
						if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && content != null)
						{
							content.Headers.Remove(h.Key);
							content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
				HttpResponseMessage res = await client.SendAsync(req).ConfigureAwait(false);
				aBytes = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				if ((int)res.StatusCode >= 400) sError = (int)res.StatusCode + " " + res.ReasonPhrase;
			}
			catch (HttpRequestException e) when (e.HttpRequestError == HttpRequestError.ConnectionError)
			{
				sError = "couldn't connect to host";
			}
			catch (Exception e)
			{
				sError = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		public bool isDone { get { return tRequest.IsCompleted; } }
		/// <summary>
		/// Only 0 or 1 here, whereas Unity reports fractional progress during a download.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? sError : null; } }
		public string text { get { return isDone ? System.Text.Encoding.UTF8.GetString(aBytes) : ""; } }
		public Texture2D texture
		{
			get
			{
				if (txTexture == null) { txTexture = new Texture2D(2, 2); if (isDone) txTexture.LoadImage(aBytes); }
				return txTexture;
			}
		}
		public AssetBundle assetBundle
		{
			get
			{
				if (abBundle == null && isDone && sError == null) abBundle = AssetBundle.FromZip(aBytes);
				return abBundle;
			}
		}
		/// <summary>
		/// Empty here, whereas Unity's Dispose aborts a running download and frees its data.
		/// </summary>
		public void Dispose() { }

		// Cached by url and version: a second request for the same pair is answered from the cache.
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			// This cache lives in memory and Host.Reset empties it, whereas Unity keeps its cache
			// on disk across launches.
			string key = url + "#" + version;
			if (dCache.TryGetValue(key, out byte[] data)) return new WWW(url, data, true);
			WWW w = new WWW(url);
			w.tRequest.ContinueWith(t => { lock (dCache) { if (w.sError == null) dCache[key] = w.aBytes; } });
			return w;
		}
		WWW(string url, byte[] cached, bool fromCache)
		{
			this.url = url;
			aBytes = cached;
			tRequest = Task.CompletedTask;
		}
		internal static void Reset() { lock (dCache) dCache.Clear(); }
	}

	// An asset bundle read from a zip of named files: text files become TextAsset, images Texture2D, sounds AudioClip.
	public class AssetBundle : Object
	{
		internal Dictionary<string, Object> dAssets = new Dictionary<string, Object>();
		internal static AssetBundle FromZip(byte[] data)
		{
			AssetBundle ab = new AssetBundle();
			string dir = Path.Combine(Path.GetTempPath(), "assetbundle-" + Guid.NewGuid().ToString("N"));
			try
			{
				using (ZipArchive zip = new ZipArchive(new MemoryStream(data)))
					zip.ExtractToDirectory(dir);
				foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
				{
					Object asset = Resources.LoadFile(file);
					if (asset != null) ab.dAssets[asset.name] = asset;
				}
			}
			catch (InvalidDataException) { return null; }
			finally { if (Directory.Exists(dir)) Directory.Delete(dir, true); }
			return ab;
		}
		public Object Load(string name) { return dAssets.TryGetValue(name, out Object o) ? o : null; }
		/// <summary>
		/// The argument is ignored, and assets already handed out are never destroyed here, whereas
		/// Unity destroys them when it is true.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { dAssets.Clear(); bDestroyed = true; }
	}
}
