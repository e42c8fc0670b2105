/*
 * Holds references to the cost box and three crystal limit widgets of an item popup. Initialize
 * deactivates all four game objects, so each stays hidden until shown again.
 */
using NGameObject.NControl.NItemPopup.NPopup.NVariable;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NItemPopup.NPopup {
    public class ContentsSet : MonoBehaviour {
        public CostBoxRef CostBox;
        public CrystalLimitRef CrystalShowData;
        public CrystalLimitRef CrystalTimeLimit;
        public CrystalLimitRef CrystalCountLimit;

        public void Initialize() {
            this.CostBox.gameObject.SetActive(false);
            this.CrystalShowData.gameObject.SetActive(false);
            this.CrystalTimeLimit.gameObject.SetActive(false);
            this.CrystalCountLimit.gameObject.SetActive(false);
        }
	}
}
