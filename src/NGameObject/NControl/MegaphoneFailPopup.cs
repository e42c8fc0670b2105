/*
 * Popup for a failed megaphone use with four description objects. Each Open method enables the
 * popup and turns on one description without turning the others off. The back key acts as
 * SubmitButton.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl{
    //확성기 사용 실패시 나타원하는 팝업입니다.
    public class MegaphoneFailPopup : IControl {

        public GameObject Desc1;
        public GameObject Desc2;
        public GameObject Desc3;
        public GameObject Desc4;


        public CUIButton SubmitButton;

        public override void SetBackButton() {
            StackBackButton.Push(SubmitButton);
        }

        public void OpenFialInUse() {
            Enable(true);
            Desc2.SetActive(true);
        }

        public void OpenFail() {
            Enable(true);
            Desc1.SetActive(true);
        }

        public void OpenFailNotUse() {
            Enable(true);
            Desc3.SetActive(true);
        }

        public void OpenFailNoItem() {
            Enable(true);
            Desc4.SetActive(true);
        }
    }
}
