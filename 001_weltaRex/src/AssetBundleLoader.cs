using UnityEngine;
using System.Collections;
using UnityEngine.Networking;

namespace weltaRex
{
    // loader in DontDestroyOnLoad scene, 
    // this is important because coroutine won't be called when scene is changing

    // 2017/03/30, foundation step 1, change to MonoBehaviour in order to support coroutine
    internal class AssetBundleLoader : MonoBehaviour
    {
        /// <summary>
        /// Seconds allowed for a load, compared against Time.time. Only the web path aborts when
        /// the time runs out.
        /// </summary>
        public float Timeout { get; set; }
        public AssetBundleLoader.LoadCallback Callback { get; set; }

        public static AssetBundleLoader CreateInstance()
        {
            GameObject go = new GameObject();
            go.name = "AssetBundleLoader";
            DontDestroyOnLoad(go);

            return go.AddComponent<AssetBundleLoader>();
        }

        // check every 0.5 seconds
        YieldInstruction checkInterval = new WaitForSeconds(0.5f);

        private AssetBundleLoader()
        {
            this.Timeout = 7f;
        }

        public void Load(string url, int version)
        {
            StartCoroutine(DoLoad(url, version));
        }

        private IEnumerator DoLoad(string url, int version)
        {
            // hack, check for 'file://' prefix, for loading asset bundle from local file!
            if (url.StartsWith("file://"))
            {
                // remove 'file://'
                url = url.Substring("file://".Length);

                yield return StartCoroutine(LoadFromFile(url, version));
            }
            else
            {
                yield return StartCoroutine(LoadByUnityWebRequest(url, version));
            }

            // commit suicide
            Destroy(this.gameObject);
        }

        private IEnumerator LoadByUnityWebRequest(string url, int version)
        {
            // The deadline is fixed before the request starts. With Timeout at 7, a request still
            // running 7 s later is aborted at the next half-second check.
            float timeoutTime = Time.time + this.Timeout;
            // The version is passed as the cache version, and a CRC of 0 skips CRC checking.
            using (UnityWebRequest request = UnityWebRequest.GetAssetBundle(url, (uint)version, 0))
            {
                bool isTimeout = false;
                string error = "";
                AssetBundle assetBundle = null;

                // Send starts the request. Progress is polled every 0.5 s instead of awaited, so
                // the deadline can be checked between polls.
                AsyncOperation asyncOperation = request.Send();
                while (!asyncOperation.isDone)
                {
                    if (Time.time > timeoutTime)
                    {
                        ADLogger.Instance.W("[AssetBundleLoader] load timeout");
                        isTimeout = true;
                        request.Abort();
                        break;
                    }
                    yield return checkInterval;
                }

                // On timeout or error no bundle is read, and the callback gets a null bundle
                // together with request.error. Otherwise the error stays empty.
                if (isTimeout || request.isError)
                {
                    error = request.error;
                }
                else
                {
                    assetBundle = DownloadHandlerAssetBundle.GetContent(request);
                }

                FireCallback(isTimeout, error, assetBundle);
            }
        }

        private IEnumerator LoadByWWW(string url, int version)
        {
            while (!Caching.ready)
            {
                ADLogger.Instance.I("[AssetBundleLoader] wait for caching ready");
                yield return checkInterval;
            }

            float timeoutTime = Time.time + this.Timeout;

            using (WWW www = WWW.LoadFromCacheOrDownload(url, version))
            {
                bool isTimeout = false;

                while (!www.isDone)
                {
                    if (Time.time > timeoutTime)
                    {
                        ADLogger.Instance.W("[AssetBundleLoader] load timeout");
                        isTimeout = true;
                        break;
                    }

                    yield return checkInterval;
                }

                FireCallback(isTimeout, www.error, www.assetBundle);
            }
        }

        private IEnumerator LoadFromFile(string url, int versino)
        {
            float timeoutTime = Time.time + this.Timeout;

            AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(url);

            yield return request;

            // The file load is never interrupted. This flag only reports afterwards whether the
            // load took longer than Timeout, and the error passed on is always empty.
            bool isTimeout = Time.time > timeoutTime;

            FireCallback(isTimeout, "", request.assetBundle);
        }

        /// <summary>
        /// Each load path calls this once. Without a callback, the result is only logged as a
        /// warning.
        /// </summary>
        private void FireCallback(bool isTimeout, string error, AssetBundle assetBundle)
        {
            if (this.Callback != null)
            {
                this.Callback(isTimeout, error, assetBundle);
            }
            else
            {
                ADLogger.Instance.W("[AssetBundleLoader] no callback");
            }
        }

        public delegate void LoadCallback(bool isTimeout, string error, AssetBundle assetBundle);
    }
}
