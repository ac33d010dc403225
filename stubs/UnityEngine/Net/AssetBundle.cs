// Stand-in for Unity's AssetBundle, AssetBundleRequest and AssetBundleCreateRequest: a bundle is a real file,
// read as text naming its assets one a line; loading an asset gives a blank placeholder of the asked type named
// after the asset (a GameObject is an empty inactive template). Async loads are done at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		readonly string[] m_assetNames;
		bool m_unloaded;

		internal AssetBundle(string name, byte[] bytes)
		{
			this.name = name;
			m_assetNames = System.Text.Encoding.UTF8.GetString(bytes).Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")).ToArray();
		}

		public static AssetBundleCreateRequest LoadFromFileAsync(string path)
		{
			AssetBundle bundle = File.Exists(path) ? new AssetBundle(Path.GetFileNameWithoutExtension(path), File.ReadAllBytes(path)) : null;
			if (bundle == null)
			{
				Debug.LogError("AssetBundle: unable to open " + path);
			}
			return new AssetBundleCreateRequest(bundle);
		}

		/// <summary>
		/// The argument is ignored here; in Unity, true also destroys the objects already loaded
		/// from the bundle.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects)
		{
			m_unloaded = true;
		}

		IEnumerable<string> Names(string name)
		{
			if (m_unloaded)
			{
				return new string[0];
			}
			return name == null ? m_assetNames : m_assetNames.Where(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetFileNameWithoutExtension(n), name, StringComparison.OrdinalIgnoreCase));
		}

		Object[] Load(string name, Type type)
		{
			return Names(name).Select(n => Placeholder.Make(type, Path.GetFileNameWithoutExtension(n))).ToArray();
		}

		/// <summary>
		/// Unity's overloads without a type load as typeof(Object); here they load as GameObject,
		/// and the same holds for LoadAsset and LoadAssetWithSubAssets.
		/// </summary>
		public Object[] LoadAllAssets() { return Load(null, typeof(GameObject)); }
		public Object[] LoadAllAssets(Type type) { return Load(null, type); }
		public T[] LoadAllAssets<T>() where T : Object { return Load(null, typeof(T)).Cast<T>().ToArray(); }
		public AssetBundleRequest LoadAllAssetsAsync() { return new AssetBundleRequest(LoadAllAssets()); }
		public AssetBundleRequest LoadAllAssetsAsync(Type type) { return new AssetBundleRequest(LoadAllAssets(type)); }
		public AssetBundleRequest LoadAllAssetsAsync<T>() where T : Object { return new AssetBundleRequest(LoadAllAssets(typeof(T))); }

		/// <summary>
		/// A null name throws in Unity; here it matches every listed asset, so the first one comes
		/// back.
		/// </summary>
		public Object LoadAsset(string name) { return Load(name, typeof(GameObject)).FirstOrDefault(); }
		public Object LoadAsset(string name, Type type) { return Load(name, type).FirstOrDefault(); }
		public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
		public AssetBundleRequest LoadAssetAsync(string name) { return new AssetBundleRequest(Load(name, typeof(GameObject))); }
		public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest(Load(name, type)); }
		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return new AssetBundleRequest(Load(name, typeof(T))); }

		public Object[] LoadAssetWithSubAssets(string name) { return Load(name, typeof(GameObject)); }
		public Object[] LoadAssetWithSubAssets(string name, Type type) { return Load(name, type); }
		public T[] LoadAssetWithSubAssets<T>(string name) where T : Object { return Load(name, typeof(T)).Cast<T>().ToArray(); }
		public AssetBundleRequest LoadAssetWithSubAssetsAsync(string name) { return new AssetBundleRequest(Load(name, typeof(GameObject))); }
		public AssetBundleRequest LoadAssetWithSubAssetsAsync(string name, Type type) { return new AssetBundleRequest(Load(name, type)); }
		public AssetBundleRequest LoadAssetWithSubAssetsAsync<T>(string name) where T : Object { return new AssetBundleRequest(Load(name, typeof(T))); }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		readonly Object[] m_assets;

		internal AssetBundleRequest(Object[] assets)
		{
			m_assets = assets;
			isDone = true;
		}
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		readonly AssetBundle m_bundle;

		internal AssetBundleCreateRequest(AssetBundle bundle)
		{
			m_bundle = bundle;
			isDone = true;
		}

		public AssetBundle assetBundle { get { return m_bundle; } }
	}
}
