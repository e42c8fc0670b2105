/*
 * Abstract base for the newer item info popups. Each subclass opens from an InfoData, handles
 * multiple open and close, and starts the valuation effect. Open returns its result as a bool.
 */
using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
using UIBase.NComponent;
using UIBase.NObject;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NItemInfoPopupNew
{
    public abstract class AItemInfoPopup : MonoBehaviour
    {
        // Open
        public abstract bool Open(InfoData infoData);

        // MultipleOpen
        public abstract void MultipleOpen(InfoData infoData);

        // MultipleClose
        public abstract void MultipleClose(InfoData infoData);

        // 감정 이펙트 발동 하기 (마우스 클릭)
        public abstract void ValuationEffectStart(InfoData infoData);
    }
}
