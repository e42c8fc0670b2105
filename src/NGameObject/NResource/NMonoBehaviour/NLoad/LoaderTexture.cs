/*
 * Loads a Texture2D from Resources or from an asset bundle already held in the shared container,
 * either at once or through a coroutine. It hands a clone to the caller's callback with
 * context.result set to Fail or Complete. Every path ends by destroying this component, so each
 * instance serves one load.
 */
using UnityEngine;
using System.Collections;
using NGameObject.NResource.NMonoBehaviour.NDownload;
using NGameObject.NResource;

namespace NGameObject.NResource.NMonoBehaviour.NLoad
{
    public class LoaderTexture : MonoBehaviour
    {
        public void Load(string resourcePath, IContext context, Common.LoadCompleteContext callback)
        {
            // With a type filter, Resources.Load returns null when no Texture2D exists at the
            // path; that case is reported as Fail.
            UnityEngine.Object obj = Resources.Load(resourcePath, typeof(Texture2D));
            if (null == obj)
            {
                // Unity defers Destroy to the end of the frame, so the component is still alive
                // while the callback below runs.
                Destroy(this);

                context.result = CotextResult.Fail;
                callback(null, context);

                return;
            }

            context.result = CotextResult.Complete;

            // Callers get an Instantiate copy, not the loaded asset itself.
            UnityEngine.Object clonedObj = Instantiate(obj);
            callback(clonedObj, context);
            Destroy(this);
        }

        public void Load(string assetBundleName, string assetName, IContext context, Common.LoadCompleteContext callback)
        {
            // The lookup key is Resource.ResourceURL joined directly to the bundle name, with no
            // separator added.
            string resourcePath = Resource.ResourceURL + assetBundleName;
            // The bundle must already be in the container, because this method does not fetch it;
            // a miss is reported as Fail.
            AssetBundle assetBundle = NResource.Static.Instance.AssetBundleRefContainer.GetAssetBundle(resourcePath);
            if (null == assetBundle)
            {
                Destroy(this);

                context.result = CotextResult.Fail;
                callback(null, context);

                return;
            }

            UnityEngine.Object obj = assetBundle.LoadAsset(assetName, typeof(Texture2D));
            if (null == obj)
            {
                Destroy(this);

                context.result = CotextResult.Fail;
                callback(null, context);

                return;
            }

            UnityEngine.Object clonedObj = Instantiate(obj);
            context.result = CotextResult.Complete;
            callback(clonedObj, context);
            Destroy(this);
        }

        public void LoadAsync(string assetBundleName, string assetName, IContext context, Common.LoadCompleteContext callback)
        {
            StartCoroutine(LoadAsync_Co(assetBundleName, assetName, context, callback));
        }

        public IEnumerator LoadAsync_Co(string assetBundleName, string assetName, IContext context, Common.LoadCompleteContext callback)
        {
            string resourcePath = Resource.ResourceURL + assetBundleName;
            AssetBundle assetBundle = NResource.Static.Instance.AssetBundleRefContainer.GetAssetBundle(resourcePath);
            if (null == assetBundle)
            {
                context.result = CotextResult.Fail;
                callback(null, context);
                Destroy(this);

                yield break;
            }

            AssetBundleRequest request = assetBundle.LoadAssetAsync(assetName, typeof(Texture2D));
            // Suspends the coroutine until the asynchronous load has finished.
            yield return request;

            // Only yield break appears inside this try, since C# forbids yield return inside a try
            // that has a catch.
            try
            {
                UnityEngine.Object obj = request.asset;
                if (null == obj)
                {
                    context.result = CotextResult.Fail;
                    callback(null, context);
                    Destroy(this);

                    yield break;
                }

                UnityEngine.Object clonedObj = Instantiate(obj);
                context.result = CotextResult.Complete;
                callback(clonedObj, context);
                Destroy(this);

                request = null;
            }
            catch (System.Exception e)
            {
                // An exception here, including one thrown by the callback, is logged and the
                // component destroyed, but the callback is not called again with a failure.
                Crittercism.LogHandledException(e);
                Destroy(this);
            }
        }
    }
}
