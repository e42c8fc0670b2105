/*
 * Holds the screen fader and the loading page, plus the coroutines that sequence them. FadeOut_Co
 * shows the fader and tweens it opaque, and Loading_Co shows the loading page until the shared
 * endLoading flag is raised. FadeIn_Co raises that flag after one second and tweens the fader
 * clear. Only FadeOut_Co clears the flag, so if it has not run since the last FadeIn_Co,
 * Loading_Co hides the page again one frame after showing it.
 */
using System.Collections;
using System.Collections.Generic;

using Swift.Infra.NFlyweight;
using NBase.NObject.NFlyweight;

using UnityEngine;

using NBase.NObject;
using NGameObject.NObject;

namespace ClientLogic.NScene
{
    public class FadeEvent : MonoBehaviour
    {
        private UnityEngine.GameObject fader;
        private NBase.NObject.Resource.GameObject loadingPage;

        public bool ForceLoandingEnable = false;
        private float remainProgress = 1.0f;
        private float currentProgress = 0.0f;
        private bool endLoading = false;

        public float RemainProgress { get { return remainProgress; } }
        public float CurrentProgress { get { return currentProgress; } }

        public void Initialize()
        {
            NBase.NObject.NFlyweight.Asset ui;
        }

        public void FadeOut()
        {
        }

        private IEnumerator FadeOut_Co()
        {
            endLoading = false;
            fader.SetActive(true);
            // The 0.8 s tween outlasts the 0.5 s wait, so the coroutine ends while the fader is
            // still darkening.
            TweenAlpha.Begin(fader, 0.8f, 1.0f);
            yield return new WaitForSeconds(0.5f);
        }

        private void loadSuccessFader(NBase.NObject.Resource.GameObject resource)
        {
            fader.transform.parent = NGameObject.NObject.Static.Instance.Field.Window.Form.UIEntity.GameObject.transform;
            fader.SetActive(false);
        }

        public void Loading()
        {
        }

        private IEnumerator Loading_Co()
        {
            // Polls once per frame until the asynchronous load finishes; a failed load leaves
            // UnityObject null and the coroutine exits without showing anything.
            while (false == loadingPage.Completed)
                yield return null;

            if (null == loadingPage.UnityObject)
                yield break;

            loadingPage.Value.SetActive(true);
            yield return null;
            while (true)
            {
                if (true == endLoading)
                    break;

                yield return null;
            }
            loadingPage.Value.SetActive(false);

            remainProgress = 1.0f;
        }

        /// <summary>
        /// Parents the loaded page under the UI root, resets its scale and keeps it hidden until
        /// Loading_Co shows it.
        /// </summary>
        private void loadSuccessLoadingPage(NBase.NObject.Resource.GameObject resource)
        {
            loadingPage.Value.transform.parent = NGameObject.NObject.Static.Instance.Field.Window.Form.UIEntity.GameObject.transform;
            loadingPage.Value.transform.localScale = Vector3.one;
            loadingPage.Value.SetActive(false);
        }

        public void FadeIn()
        {
        }

        private IEnumerator FadeIn_Co()
        {
            yield return new WaitForSeconds(1);
            endLoading = true;

            TweenAlpha.Begin(fader, 0.5f, 0.0f);

            yield return new WaitForSeconds(0.5f);
        }
    }
}
