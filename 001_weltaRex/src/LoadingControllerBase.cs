/*
 * Base for the loading controller: it holds the registered skip, start-game and pointer controls
 * and manages one background scene load. LoadScene starts the load with activation held back,
 * IsLoadingCompleted reports when it may be shown, and ActivateNextScene releases it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace weltaRex
{
    public abstract class LoadingControllerBase : MonoBehaviour
    {
        internal List<ISkipADController> skipADControllers = new List<ISkipADController>();
        internal List<IStartGameController> startGameControllers = new List<IStartGameController>();
        internal List<IPointerController> pointerControllers = new List<IPointerController>();

        private AsyncOperation loadingOperation;
        private float loadingBeginTime; // in seconds
        private float minimumLoadingTime; // in seconds
        public abstract void OnSkipAD();
        public abstract void OnStartGame();

        public virtual void AddSkipADController(ISkipADController skipADController)
        {
            skipADControllers.Add(skipADController);
        }
        public virtual void AddStartGameController(IStartGameController startGameController)
        {
            startGameControllers.Add(startGameController);
        }
        public virtual void AddPointerController(IPointerController pointerController)
        {
            pointerControllers.Add(pointerController);
        }
        internal virtual void OnAction(string action)
        {
        }

        internal void LoadScene(string sceneName)
        {
            // With a null or empty name nothing is started; if no earlier load exists,
            // IsLoadingCompleted stays false and ActivateNextScene does nothing.
            if (string.IsNullOrEmpty(sceneName))
            {
                ADLogger.Instance.E("[LoadingControllerBase] invalid scene name");
                return;
            }

            loadingOperation = SceneManager.LoadSceneAsync(sceneName);
            loadingOperation.allowSceneActivation = false;
            loadingBeginTime = Time.timeSinceLevelLoad;
            // ADController gives the minimum loading time in milliseconds; 3000 becomes 3.0 s.
            minimumLoadingTime = ADController.Instance.GetLoadingMillisecond() / 1000.0f;
        }

        /// <summary>
        /// True once a load exists, more than the minimum time has passed since LoadScene, and
        /// progress has reached the 0.9 where Unity pauses a load whose activation is held back.
        /// </summary>
        internal bool IsLoadingCompleted()
        {
            // use 0.89 to guarantee at least 0.9 is used
            return loadingOperation != null
                && Time.timeSinceLevelLoad - loadingBeginTime > minimumLoadingTime
                && loadingOperation.progress > 0.89f;
        }

        internal void ActivateNextScene()
        {
            if (loadingOperation != null)
            {
                loadingOperation.allowSceneActivation = true;
            }
        }
    }
}
