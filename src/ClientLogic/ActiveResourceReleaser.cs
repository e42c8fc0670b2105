/*
 * Frees unused assets whenever the managed heap grows past a moving limit. Create builds one host
 * object, and only while the static activated flag is set. Start launches Run, which polls every
 * five seconds and runs release when memory is at or above the limit and isExecutable allows it.
 * recalc then moves the limit to the post-release size plus threshold. Clearing activated makes
 * the next poll destroy the host, and OnDestroy clears This so a later Create can build a new one.
 */
using System;
using System.Collections;
using UnityEngine;
using UIBase;
using NBase.NObject;

namespace ClientLogic
{
    public class ActiveResourceReleaser : MonoBehaviour
    {
        private static ActiveResourceReleaser This;
        public static bool activated = false;
        private long limit = long.MaxValue;
        private long threshold = 20971520; // 20 MB

        public static void Create()
        {
            if (!activated)
                return;

            if (null == This)
            {
                GameObject gameObject = new GameObject("ActiveResourceReleaser");
                This = gameObject.AddComponent<ActiveResourceReleaser>();
            }
        }

        void Start()
        {
            StartCoroutine(Run());
        }

        void OnDestroy()
        {
            This = null;
        }

        IEnumerator Run()
        {
            var waiter = new WaitForSeconds(5f);

            long curMem = GC.GetTotalMemory(false);
            // Starting the limit below current use means the first poll that passes isExecutable
            // unloads at once.
            limit = curMem - threshold;

            while (true)
            {
                if (!activated)
                {
                    UnityEngine.Object.Destroy(this.gameObject);
                    break;
                }

                curMem = GC.GetTotalMemory(false);
                if (curMem >= limit && isExecutable())
                {
                    // Yielding the nested coroutine makes recalc wait until the unload has
                    // finished and the extra second has passed.
                    yield return release();
                    recalc();
                }

                yield return waiter;
            }
        }

        IEnumerator release()
        {
            Static.Instance.ResourceLoader.UnloadUnusedAssets();
            while (Static.Instance.ResourceLoader.PendingUnloadUnusedAssets)
                yield return null;

            yield return new WaitForSeconds(1f);
        }

        bool isExecutable()
        {
            if (NBase.NObject.Static.Instance.Fader == null || NGameObject.NObject.Static.Instance.Field == null)
                return false;

            NGameObject.NControl.LoadingPage loadingControl = NBase.NObject.Static.Instance.Fader.LoadingControl;
            // No unload is started while the loading page is showing.
            if (null != loadingControl && loadingControl.IsEnabled())
                return false;

            if (Static.Instance.ResourceLoader.PendingUnloadUnusedAssets)
                return false;
            
            return true;
        }

        void recalc()
        {
            long curMem = GC.GetTotalMemory(false);
            // For example, 100 MB measured after a release gives a limit of 120 MB, which is
            // logged as 120 via integer division.
            limit = curMem + threshold;
            Debug.Log("New limit " + (limit/1024/1024));
        }
    }
}
