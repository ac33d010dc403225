/*
 * Holds one static AssetBundle set through SetAssetBundle and exposes thin loaders over it. Every
 * loader forwards to the AssetBundle method of the same shape and returns null while no bundle has
 * been set. The loaders come in three families (all assets, one named asset, a named asset with
 * its sub-assets), each in untyped, System.Type and generic form, with synchronous and async
 * variants.
 */
using UnityEngine;

namespace weltaRex
{
    public class AssetBundleAssetHelper 
    {
        /// <summary>
        /// Shared by all loaders and by any code in the assembly. It stays null until
        /// SetAssetBundle is called.
        /// </summary>
        internal static AssetBundle AssetBundle;

        /// <summary>
        /// Replaces the bundle for every later load. Passing null makes all loaders return null
        /// again.
        /// </summary>
        public static void SetAssetBundle(AssetBundle assetBundle)
        {
            ADLogger.Instance.D("[AssetBundleAssetHelper] SetAssetBundle(" + assetBundle + ")");
            AssetBundle = assetBundle;
        }

        /// <summary>
        /// Returns null rather than an empty array when no bundle is set, so callers must tell "no
        /// bundle" apart from "no assets".
        /// </summary>
        public static Object [] LoadAll()
        {
            if (AssetBundle != null)
            {
                return AssetBundle.LoadAllAssets();
            }
            return null;
        }

        public static Object [] LoadAll(System.Type type)
        {
            if (AssetBundle != null)
            {
                return AssetBundle.LoadAllAssets(type);
            }
            return null;
        }

        /// <summary>
        /// Generic form, returning only assets of type T.
        /// </summary>
        public static T [] LoadAll<T>() where T : Object
        {
            if (AssetBundle != null)
            {
                return AssetBundle.LoadAllAssets<T>();
            }
            return null;
        }

        /// <summary>
        /// The async loaders return a null request when no bundle is set, so a caller must check it
        /// before reading its asset or progress.
        /// </summary>
        public static AssetBundleRequest LoadAllAsync()
        {
            if (AssetBundle != null)
            {
                return AssetBundle.LoadAllAssetsAsync();
            }
            return null;
        }

        public static AssetBundleRequest LoadAllAsync(System.Type type)
        {
            if (AssetBundle != null)
            {
                return AssetBundle.LoadAllAssetsAsync(type);
            }
            return null;
        }

        public static AssetBundleRequest LoadAllAsync<T>() where T : Object
        {
            if (AssetBundle != null)
            {
                return AssetBundle.LoadAllAssetsAsync<T>();
            }
            return null;
        }

        /// <summary>
        /// Single-asset loaders look up one asset by name. The result is null both when no bundle
        /// is set and when the bundle does not yield the asset.
        /// </summary>
        public static Object Load(string name)
        {
            if (AssetBundle != null)
            {
                return AssetBundle.LoadAsset(name);
            }
            return null;
        }

        public static Object Load(string name, System.Type type)
        {
            if (AssetBundle != null)
            {
                return AssetBundle.LoadAsset(name, type);
            }
            return null;
        }

        public static T Load<T>(string name) where T : Object
        {
            if (AssetBundle != null)
            {
                return AssetBundle.LoadAsset<T>(name);
            }
            return null;
        }

        /// <summary>
        /// Async single-asset loads return an AssetBundleRequest whose asset is read once it
        /// completes.
        /// </summary>
        public static AssetBundleRequest LoadAsync(string name)
        {
            if (AssetBundle != null)
            {
                return AssetBundle.LoadAssetAsync(name);
            }
            return null;
        }

        public static AssetBundleRequest LoadAsync(string name, System.Type type)
        {
            if (AssetBundle != null)
            {
                return AssetBundle.LoadAssetAsync(name, type);
            }
            return null;
        }

        public static AssetBundleRequest LoadAsync<T>(string name) where T : Object
        {
            if (AssetBundle != null)
            {
                return AssetBundle.LoadAssetAsync<T>(name);
            }
            return null;
        }

        /// <summary>
        /// Returns the named asset together with its sub-assets, for example the sprites inside one
        /// texture.
        /// </summary>
        public static Object [] LoadWithSub(string name)
        {
            if (AssetBundle != null)
            {
                return AssetBundle.LoadAssetWithSubAssets(name);
            }
            return null;
        }

        public static Object [] LoadWithSub(string name, System.Type type)
        {
            if (AssetBundle != null)
            {
                return AssetBundle.LoadAssetWithSubAssets(name, type);
            }
            return null;
        }

        public static T [] LoadWithSub<T>(string name) where T : Object
        {
            if (AssetBundle != null)
            {
                return AssetBundle.LoadAssetWithSubAssets<T>(name);
            }
            return null;
        }

        /// <summary>
        /// Async form of LoadWithSub, with the same null result when no bundle is set.
        /// </summary>
        public static AssetBundleRequest LoadWithSubAsync(string name)
        {
            if (AssetBundle != null)
            {
                return AssetBundle.LoadAssetWithSubAssetsAsync(name);
            }
            return null;
        }

        public static AssetBundleRequest LoadWithSubAsync(string name, System.Type type)
        {
            if (AssetBundle != null)
            {
                return AssetBundle.LoadAssetWithSubAssetsAsync(name, type);
            }
            return null;
        }

        public static AssetBundleRequest LoadWithSubAsync<T>(string name) where T : Object
        {
            if (AssetBundle != null)
            {
                return AssetBundle.LoadAssetWithSubAssetsAsync<T>(name);
            }
            return null;
        }
    }
}
