/*
 * Confirmation popup for submitting a megaphone message, with five alternative description
 * objects. Each Open method enables the popup and turns on one description without hiding the
 * others, so the caller picks which description shows. The back key maps to CloseButton.
 */
using UnityEngine;
using UIBase.NComponent;
using Logic.NTable;
using UIBase;

namespace NGameObject.NControl { 
    //확성기 사용하기 버튼 누르면 나오는 팝업입니다.
    public class MegaphoneSubmitPopup : IControl {

        public GameObject NomalDesc;
        public GameObject HightDesc;
        public GameObject ThreeLineDesc;
        public GameObject MegaphoneDesc;
        public GameObject ItemDesc;

        public UIBase.NComponent.CUIButton SubmitButton;
        public UIBase.NComponent.CUIButton CloseButton;


        public override void SetBackButton() {

            StackBackButton.Push(CloseButton);
        }

        public void NomalOpen() {
            Enable(true);
            // The gameObject of a GameObject is the object itself, so this activates NomalDesc
            // directly.
            NomalDesc.gameObject.SetActive(true);
        }

        public void HightOpen() {
            Enable(true);
            HightDesc.gameObject.SetActive(true);
        }

        public void ThreeLineOpen() {
            Enable(true);
            ThreeLineDesc.gameObject.SetActive(true);
        }

        public void MegaphoneOpen() {
            Enable(true);
            MegaphoneDesc.gameObject.SetActive(true);
        }

        public void ItemOpen() {
            Enable(true);
            ItemDesc.gameObject.SetActive(true);
        }
    }
}
