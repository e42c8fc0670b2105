/*
 * Defers Unity's unused-asset unloading to a coroutine. UnloadUnusedAssets only raises a flag. A
 * hidden MonoBehaviour under the root object polls each frame, waits for the flag and for Lock to
 * be free, takes Lock and clears the flag. It then releases inactive UI draw calls and awaits
 * Resources.UnloadUnusedAssets. If the device reports under 1500 MB of system memory, it forces a
 * garbage collection before releasing Lock. Lock is public, so other code holding it delays the
 * unload.
 */
using UnityEngine;

namespace NBase.NObject
{
    public class ResourceLoader
    {
        private UnityEngine.GameObject gameObject;
        private class Component : MonoBehaviour
        {
            public ResourceLoader resourceLoader { private get; set; }

            private void Start()
            {
                StartCoroutine(Unload());
            }

            public System.Collections.IEnumerator Unload()
            {
                while (true)
                {
                    // The flag is cleared before the unload runs, so a request made during a pass
                    // sets it again and triggers one more pass on the next loop.
                    while (false == resourceLoader.unloadUnusedAssets)
                        yield return null;

                    while (resourceLoader.Lock)
                        yield return null;

                    resourceLoader.Lock = true;

                    resourceLoader.unloadUnusedAssets = false;

                    UIDrawCall.ReleaseInactive();
                    AsyncOperation async = Resources.UnloadUnusedAssets();
                    yield return async;

                    if (SystemInfo.systemMemorySize < 1500)
                        System.GC.Collect();

                    resourceLoader.Lock = false;
                }
            }
        }

        private bool unloadUnusedAssets;

        private bool locked;

        public ResourceLoader()
        {
            this.unloadUnusedAssets = false;
            this.locked = false;

            this.gameObject = new UnityEngine.GameObject("ResourceLoader");

            // NBase.Static's root MonoBehaviour must already exist at construction, because the
            // loader's object is parented under it.
            this.gameObject.transform.parent = NBase.Static.Instance.RootMonoBehaviour.gameObject.transform;

            var component = this.gameObject.AddComponent<ResourceLoader.Component>();
            component.resourceLoader = this;
        }

        public bool Lock
        {
            get
            {
                return this.locked;
            }
            set
            {
                // Setting the value Lock already has logs an error but still assigns it, so a
                // double lock or double unlock is reported, not blocked.
                if (this.locked == value)
                {
                    Debug.LogError("Lock Fail : " + this.locked + " / " + value);
                }

                this.locked = value;
            }
        }


        public void UnloadUnusedAssets()
        {
            this.unloadUnusedAssets = true;
        }

        /// <summary>
        /// True from UnloadUnusedAssets until the coroutine picks the request up. The coroutine
        /// clears the flag before the unload itself finishes.
        /// </summary>
        public bool PendingUnloadUnusedAssets
        {
            get
            {
                if (this.unloadUnusedAssets)
                {
                    return true;
                }

                if (this.unloadUnusedAssets)
                {
                    return true;
                }

                return false;
            }
        }
    }
}
