// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest (asset bundle download) and
// DownloadHandlerAssetBundle: same fetching as WWW (file://, loopback http only); Send() completes at once.
using System;
using System.IO;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		readonly string m_url;
		byte[] m_bytes;
		string m_error;

		UnityWebRequest(string url)
		{
			m_url = url;
		}

		/// <summary>
		/// version and crc are ignored here; Unity uses them for the cache lookup and to check the
		/// bundle's CRC.
		/// </summary>
		public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc)
		{
			return new UnityWebRequest(uri);
		}

		public AsyncOperation Send()
		{
			m_error = NetFetch.Get(m_url, out m_bytes);
			return new WebRequestOperation();
		}

		public void Abort()
		{
		}

		public bool isError { get { return m_error != null; } }
		public string error { get { return m_error; } }

		internal AssetBundle Bundle()
		{
			return m_bytes == null ? null : new AssetBundle(Path.GetFileNameWithoutExtension(m_url), m_bytes);
		}

		public void Dispose()
		{
		}

		class WebRequestOperation : AsyncOperation
		{
			public WebRequestOperation()
			{
				isDone = true;
			}
		}
	}

	public static class DownloadHandlerAssetBundle
	{
		public static AssetBundle GetContent(UnityWebRequest www)
		{
			return www.Bundle();
		}
	}
}
