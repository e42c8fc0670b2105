/*
 * Toggles the game platform connection on release: it logs out when the main singleton's toy
 * listener reports a connection and starts a login otherwise.
 */
using Common;
using NHandler;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NNewOption {
	public class GoogleGameCenter : NBase.NObject.IHandler {
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}
		public void OnUp() {
			if(SingletonMonoBehaviour<Main>.Instance.ToyListener.IsGamePlatformConnected()) {
				SingletonMonoBehaviour<Main>.Instance.ToyListener.LogoutGamePlatform();
			} else {
				SingletonMonoBehaviour<Main>.Instance.ToyListener.LoginGamePlatform();
			}
		}
	}
}
