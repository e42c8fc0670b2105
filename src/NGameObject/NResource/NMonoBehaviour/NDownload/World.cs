/*
 * Downloads a world's map, monster and NPC asset bundles one after another. Each bundle is
 * registered in the shared container under the resource base URL plus its URL, then the context is
 * passed to the callback and the component removes itself. Each bundle fills its own 0.3-wide
 * slice of the reported progress.
 */
using UnityEngine;
using System.Collections;
namespace NGameObject.NResource.NMonoBehaviour.NDownload
{
	public class World : MonoBehaviour
	{
		public delegate void DownloadComplete(IContext context);
		WWW currentWWW;
		float maxProgress = 0.3f;
		int count = 0;
		public World ()
		{

		}

		public void Download(NWorld.Context context, DownloadComplete callback)
		{
			StartCoroutine (Download_Co1(context, callback));
		}

		IEnumerator Download_Co1(NWorld.Context context, DownloadComplete callback)
		{
			// Waits a fixed delay before the loading screen is shown and the downloads begin.
			yield return new WaitForSeconds (7.3f);
			string ResourceURL = ClientLogic.NXml.Version.GetResourceURL ();
			string resourceUrl = ResourceURL + context.worldData.Map.url;
			NObject.Static.Instance.Field.FadeEvent.ForceLoandingEnable = false;
			NObject.Static.Instance.Field.FadeEvent.Loading ();

			// Awaiting each nested coroutine keeps the downloads sequential, so count advances 0,
			// 1, 2 in step with the progress slices.
			yield return StartCoroutine (Download_Co2(context.worldData.Map, context));
			yield return StartCoroutine (Download_Co2(context.worldData.Monster, context));
			yield return StartCoroutine (Download_Co2(context.worldData.NPC, context));
			callback (context);

			yield return null;
			Destroy (this);
		}
		IEnumerator Download_Co2(WorldResourceData.Data data, IContext context)
		{
			// A missing section is skipped without advancing count, so the bundles after it report
			// in an earlier slice.
			if(null == data)
			{
				yield break;
			}
			string ResourceURL = ClientLogic.NXml.Version.GetResourceURL ();
			string resourceUrl = ResourceURL + data.url;
			bool isCaching = Caching.IsVersionCached (resourceUrl, data.version);
			using (WWW www = WWW.LoadFromCacheOrDownload (resourceUrl, data.version, data.crc))
			{
				currentWWW = www;
				if (null != context.callbackSetProgress)
				{
					while(! www.isDone)
					{
						// For example, the second bundle (count 1) at half done reports 1 * 0.3 +
						// 0.5 * 0.3 = 0.45; the third tops out at 0.9.
						float progress = (count * maxProgress + www.progress * maxProgress);
						context.callbackSetProgress(progress);
						yield return null;
					}
					context.callbackSetProgress(count * maxProgress + 1.0f * maxProgress);
				}
				yield return www;
				if (null != www.error)
				{
					currentWWW = null;
					// Stopping every coroutine on this component also halts Download_Co1, so the
					// world callback is never reached and the component is not destroyed.
					StopAllCoroutines();
				}
				else
				{
					NResource.Static.Instance.AssetBundleRefContainer.Add (resourceUrl, data.version, data.crc, www.assetBundle);
				}
				count++;
				www.Dispose ();
				currentWWW = null;
			}
		}
	}
}
