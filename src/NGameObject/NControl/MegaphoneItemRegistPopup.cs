/*
 * Bag item picker for a megaphone item, with a tab strip over five item categories and a list.
 * Open passes the work to the game-process MegaphoneItemRegistPopup.Open, and the back key maps to
 * CloseButton.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl {
    //확성기 아이템 사용시 가방의 아이템을 선택하는 팝업입니다.
    public class MegaphoneItemRegistPopup : IControl {

        public enum ETab {
            Equip = 0,
            Consume = 1,
            Etc = 2,
            Install = 3,
            Cash = 4
        }

        public GameObject TitleObject;
        public CUITab Tab;
        public CUIList ItemList;
        public CUIButton CloseButton;

        public override void SetBackButton() {

            StackBackButton.Push(CloseButton);
        }

        public void Open() {
            NGameProcess.NField.NFunction.NMegaphoneItemRegistPopup.MegaphoneItemRegistPopup.Open();
        }
    }
}
