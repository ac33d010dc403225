// Stand-in for Unity's WWW: file:// reads the file, http(s):// to a loopback host goes through HttpClient; any other
// host gets an error without touching the network. The download is done when the constructor returns (so runs
// repeat exactly); `yield return www` waits until isDone like Unity's. text/texture/assetBundle read the bytes.
using System;
using System.IO;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly string m_url;
		byte[] m_bytes;
		string m_error;
		bool m_done;

		public WWW(string url)
		{
			m_url = url;
			m_error = NetFetch.Get(url, out m_bytes);
			m_done = true;
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url);
		}

		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}

		public string url { get { return m_url; } }
		public bool isDone { get { return m_done; } }
		public string error { get { return m_error; } }
		public override bool keepWaiting { get { return !m_done; } }

		public string text
		{
			get { return m_bytes == null ? "" : new StreamReader(new MemoryStream(m_bytes), System.Text.Encoding.UTF8, true).ReadToEnd(); }
		}

		public Texture2D texture
		{
			get
			{
				Texture2D texture = new Texture2D(2, 2);
				LoadImageIntoTexture(texture);
				return texture;
			}
		}

		public AssetBundle assetBundle
		{
			get { return m_bytes == null ? null : new AssetBundle(Path.GetFileNameWithoutExtension(m_url), m_bytes); }
		}

		// Gives the texture the image's size (PNG or JPEG header) and names it after the URL; pixels are not decoded.
		public void LoadImageIntoTexture(Texture2D texture)
		{
			if (m_bytes != null)
			{
				texture.LoadImage(m_bytes);
			}
			texture.name = Path.GetFileName(m_url);
		}

		public void Dispose()
		{
		}
	}

	internal static class NetFetch
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		// Reads url into bytes; returns null or the error text.
		internal static string Get(string url, out byte[] bytes)
		{
			bytes = null;
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					string path = Uri.UnescapeDataString(url.Substring("file://".Length));
					if (!File.Exists(path))
					{
						return "Couldn't open file " + path;
					}
					bytes = File.ReadAllBytes(path);
					return null;
				}
				Uri uri;
				if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
				{
					return "Unsupported URL " + url;
				}
				IPAddress address;
				if (!uri.IsLoopback && !(IPAddress.TryParse(uri.Host.Trim('[', ']'), out address) && IPAddress.IsLoopback(address)))
				{
					return "Cannot connect to destination host " + uri.Host + " (network is loopback only here)";
				}
				using (HttpResponseMessage response = client.GetAsync(uri).GetAwaiter().GetResult())
				{
					bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					return response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				bytes = null;
				return e.Message;
			}
		}
	}
}
