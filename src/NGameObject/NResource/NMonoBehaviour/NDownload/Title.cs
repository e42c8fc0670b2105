/*
 * In Start, if a download callback has been assigned, marks the state Complete, invokes the
 * callback once and removes this component; with no callback, nothing happens.
 */
using UnityEngine;
namespace NGameObject.NResource.NMonoBehaviour.NDownload
{
	internal class Title : MonoBehaviour
	{
		public enum State
		{
			Download = 0,
			Complete = 1
		}

		public delegate void DownloadComplete();
		public DownloadComplete CallbackDownloadComplete;
		
		public State state = State.Complete;
		
		private void Start()
		{
			if (null != CallbackDownloadComplete)
			{
				state = State.Complete;
				CallbackDownloadComplete();
				GameObject.Destroy (this);
			}
		}
	}
}
