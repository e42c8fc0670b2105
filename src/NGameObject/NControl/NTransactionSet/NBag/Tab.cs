/*
 * Holds references to one bag tab's new mark and its basic, active and lock objects.
 */
namespace NGameObject.NControl.NTransactionSet.NBag {
	using UnityEngine;

	using UIBase.NComponent;

	public class Tab : MonoBehaviour {
		public GameObject NewMark;
		public GameObject Basic;
		public GameObject Active;
		public GameObject Lock;
	}
}
