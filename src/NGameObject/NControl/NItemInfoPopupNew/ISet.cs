/*
 * Base MonoBehaviour for one popup layout chosen by popup type; BagInfo calls InitSetting before
 * Open and forwards the multiple and valuation calls.
 */
using static NGameObject.NObject.NField.NControl.ItemInfoPopup;

namespace NGameObject.NControl.NItemInfoPopupNew {
    public abstract class ISet : UnityEngine.MonoBehaviour {
        public abstract void InitSetting(InfoData infoData);
        public abstract bool Open(InfoData infoData);
        public abstract void MultipleOpen(InfoData infoData);
        public abstract void MultipleClose();
        public abstract void ValuationEffectStart(InfoData infoData);
    }
}
