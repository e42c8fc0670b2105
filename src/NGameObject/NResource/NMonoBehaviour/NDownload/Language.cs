/*
 * Downloads a language asset bundle in a coroutine on this component and passes the bundle and
 * language name to a callback. The base URL, path, CRC and version come from PlayerPrefs, with
 * keys built from the language name: for "en" they are "Language_en_Path", "Language_en_CRC" and
 * "Language_en_Version".
 */
using UnityEngine;
using System.Collections;
using ClientLogic.NXml;
namespace NGameObject.NResource.NMonoBehaviour.NDownload
{
	public class Language : MonoBehaviour
	{
		public delegate void LoadComplete (AssetBundle assetbundle, string language);

		public Language ()
		{
		}

		public void Load (LoadComplete callback, string language)
		{
			StartCoroutine (Load_Co (callback, language));
		}

		private IEnumerator Load_Co (LoadComplete callback, string language)
		{
			string resourceURL = PlayerPrefs.GetString ("ResourceURL");
			if ((null == resourceURL))
			{
				Destroy (this);
				yield break;
			}
			
			string keyPath = "Language_" + language + "_Path";
			string path = PlayerPrefs.GetString (keyPath);
			if (null == path || string.Empty == path)
			{
				yield break;
			}
			
			string keyCRC = "Language_" + language + "_CRC";
			string stringCrc = PlayerPrefs.GetString (keyCRC);
			uint crc = System.Convert.ToUInt32 (stringCrc);
			
			string keyVersion = "Language_" + language + "_Version";
			string stringVersion = PlayerPrefs.GetString (keyVersion);
			int version = System.Convert.ToInt32 (stringVersion);
			
			// LoadFromCacheOrDownload serves the bundle from Unity's cache when this version is
			// already stored; otherwise it downloads the bundle and checks it against the CRC.
			using (WWW www = WWW.LoadFromCacheOrDownload (resourceURL + path, version, crc))
			{
				yield return www;
				
				if (null != www.error)
				{
					// On a download error the component removes itself and the callback is never
					// invoked.
					Destroy (this);
					yield break;
				}
				
				callback (www.assetBundle, language);
				
				www.Dispose ();
			}
		}
	}
}
