/*
 * List of upgrade steps, each with a basic and an active object. Initialize hides the whole object
 * and both objects of every step.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable {		// UpgradeGrade
	public class UpgradeGrade : MonoBehaviour {
		#region 변수

		public List<Package> ArrayPackage;

		#endregion



		#region 로직

		#region 초기화

		public void Initialize() {
			gameObject.SetActive( false );

			// Each step's objects are hidden too, so none is left on when the parent is shown
			// again.
			foreach ( var package in ArrayPackage ) {
				package.Basic.gameObject.SetActive( false );
				package.Active.gameObject.SetActive( false );
			}
		}

		#endregion

		#endregion



		[System.Serializable]
		public class Package {
			#region 변수

			public GameObject Basic;
			public GameObject Active;

			#endregion
		}
	}
}
