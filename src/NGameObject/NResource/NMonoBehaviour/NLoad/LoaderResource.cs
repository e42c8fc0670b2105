/*
 * Loads prefabs from Resources or from already registered asset bundles and keeps the first
 * original loaded for each key in the shared original-resource tree. Each caller gets a fresh
 * Instantiate clone through a LoadCompleteContext callback. Every path that calls back sets
 * context.result to Complete or Fail first and passes a null object on failure. The component
 * destroys itself after a load from Resources or from a bundle; it never downloads anything
 * itself.
 */
using System;
using UnityEngine;
using System.Collections;
using ClientLogic.NXml;
using NGameObject.NResource;
using NGameObject.NObject;
namespace NGameObject.NResource.NMonoBehaviour.NLoad
{
	public class LoaderResource : MonoBehaviour
	{
		public LoaderResource ()
		{
		}

		public void Load(string resourcePath, IContext context, Common.LoadCompleteContext callback)
		{
			Field field = NObject.Static.Instance.Field;
			UnityEngine.Object resourceObject = null;
			// Synchronous loads report progress 1.0 at once, because the result is ready before
			// this method returns.
			if (null != context.callbackSetProgress)
			{
				context.callbackSetProgress (1.0f);
			}

			// Resources loads are cached under the resource path, so a repeat call clones the
			// stored original without touching Resources.
			if (NResource.Static.Instance.OriginalResourceTree.ContainsKey (resourcePath))
			{
				resourceObject = NResource.Static.Instance.OriginalResourceTree [resourcePath];
				UnityEngine.Object clonedObj = Instantiate (resourceObject);
				context.result = CotextResult.Complete;
				callback (clonedObj, context);
			}
			else
			{
				resourceObject = Resources.Load (resourcePath, typeof(GameObject));
				if (null == resourceObject)
				{
					// Destroy takes effect only at the end of the frame, so setting the result and
					// invoking the callback below still run.
					Destroy (this);
					context.result = CotextResult.Fail;
					callback (null, context);
					return;
				}
				context.result = CotextResult.Complete;
				// The original is stored before cloning, so later requests for this path reuse it;
				// the caller only ever receives the clone.
				NResource.Static.Instance.OriginalResourceTree.Add (resourcePath, (GameObject)resourceObject);
				UnityEngine.Object clonedObj = Instantiate (resourceObject);
				callback (clonedObj, context);
				Destroy (this);
			}
		}

		public void Load(string assetBundleName, string assetName, IContext context, Common.LoadCompleteContext callback)
		{
			Field field = NObject.Static.Instance.Field;
			UnityEngine.Object resourceObject = null;
			if (null != context.callbackSetProgress)
			{
				context.callbackSetProgress (1.0f);
			}

			// Bundle loads are cached by asset name alone, so the same asset name in two bundles
			// resolves to whichever one was stored first.
			if (NResource.Static.Instance.OriginalResourceTree.ContainsKey (assetName))
			{
				resourceObject = NResource.Static.Instance.OriginalResourceTree [assetName];
				UnityEngine.Object clonedObj = Instantiate (resourceObject);
				context.result = CotextResult.Complete;
				callback (clonedObj, context);
			}
			else
			{
				string ResourceURL = ClientLogic.NXml.Version.GetResourceURL ();
				string resourceUrl = ResourceURL + assetBundleName;
				// GetAssetBundle throws while the async package state reports Use, so this path
				// needs that state off.
				AssetBundle assetBundle = NResource.Static.Instance.AssetBundleRefContainer.GetAssetBundle (resourceUrl);
				if (null == assetBundle)
				{
					Destroy (this);
					context.result = CotextResult.Fail;
					callback (null, context);
					return;
				}

				float loadStart = Time.realtimeSinceStartup;
				// If the bundle has a main asset, that asset is returned and the name is not used;
				// otherwise the asset is looked up by name as a GameObject.
				if (null != assetBundle.mainAsset)
				{
					resourceObject = assetBundle.mainAsset;
				}
				else
				{
					resourceObject = assetBundle.LoadAsset (assetName, typeof(GameObject));
				}
				if (null == resourceObject)
				{
					Destroy (this);
					context.result = CotextResult.Fail;
					callback (null, context);
					return;
				}
				float loadEnd = Time.realtimeSinceStartup;
				float loadTime = (loadEnd - loadStart);

				NResource.Static.Instance.OriginalResourceTree.Add (assetName, (GameObject)resourceObject);
				var cloneObject = Instantiate (resourceObject);
				float instanceTime = Time.realtimeSinceStartup - loadEnd;
				context.result = CotextResult.Complete;
				callback (cloneObject, context);
				Destroy (this);
			}
		}

		public void LoadAsync(string assetBundleName, string assetName, IContext context, Common.LoadCompleteContext callback)
		{
			StartCoroutine (LoadAsync_Co (assetBundleName, assetName, context, callback));
		}

		public IEnumerator LoadAsync_Co(string assetBundleName, string assetName, IContext context, Common.LoadCompleteContext callback)
		{
			if (NResource.Static.Instance.OriginalResourceTree.ContainsKey (assetName))
			{
				GameObject obj = NResource.Static.Instance.OriginalResourceTree [assetName];
				GameObject clonedObj = Instantiate (obj) as GameObject;
				context.result = CotextResult.Complete;
				callback (clonedObj, context);
				yield break;
			}

			// Uses the same key as the synchronous path: resource base URL plus bundle name.
			string resourcePath = ClientLogic.NXml.Version.GetResourceURL () + assetBundleName;
			AssetBundle assetBundle = NResource.Static.Instance.AssetBundleRefContainer.GetAssetBundle (resourcePath);
			if (null == assetBundle)
			{
				context.result = CotextResult.Fail;
				callback (null, context);
				Destroy (this);
				yield break;
			}
			AssetBundleRequest request = assetBundle.LoadAssetAsync (assetName, typeof(GameObject));
			if (null != context.callbackSetProgress)
			{
				// Progress continues from the loading screen's current value across its remaining
				// share. For example, current 0.6, remaining 0.4 and a half-done request give 0.6
				// + 0.5 * 0.4 = 0.8.
				var currentProgress = NObject.Static.Instance.Field.FadeEvent.CurrentProgress;
				var remainProgress = NObject.Static.Instance.Field.FadeEvent.RemainProgress;
				while(!request.isDone)
				{
					float progress = currentProgress + (request.progress * remainProgress);
					context.callbackSetProgress(progress);
					yield return null;
				}
				context.callbackSetProgress(1.0f);
			}
			yield return request;

			// Exceptions here, such as Add finding the asset name already stored by another load,
			// are logged to Crittercism and the component is destroyed without calling back.
			try
			{
				UnityEngine.Object obj = request.asset;
				if (null == obj)
				{
					context.result = CotextResult.Fail;
					callback (null, context);
					Destroy (this);
					yield break;
				}
				NResource.Static.Instance.OriginalResourceTree.Add (assetName, (GameObject)obj);
				UnityEngine.Object clonedObj = Instantiate (obj);
				context.result = CotextResult.Complete;
				callback (clonedObj, context);
				Destroy (this);
				request = null;
			}
			catch(Exception e)
			{
				Crittercism.LogHandledException(e);
				Destroy (this);
			}
		}

		public static void Unload (string assetBundleName, string assetName)
		{
			// Removing the cached original stops later requests from cloning an object that the
			// bundle unload below destroys.
			NResource.Static.Instance.OriginalResourceTree.Remove (assetName);
			string ResourceURL = ClientLogic.NXml.Version.GetResourceURL ();
			string resourceUrl = ResourceURL + assetBundleName;
			AssetBundle assetBundle = NResource.Static.Instance.AssetBundleRefContainer.GetAssetBundle (resourceUrl);
			if (null == assetBundle)
			{
				return;
			}
			// Unload(true) destroys all objects loaded from the bundle; the container entry stays
			// registered.
			assetBundle.Unload (true);
			assetBundle = null;
		}
	}
}
