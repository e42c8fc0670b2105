/*
 * Uses a box item from the item popup. Empty popups are ignored. It resets the Info's contents
 * data to a new BoxData and fills in how much bag space opening the box needs and how much is
 * missing. It then opens either the choice popup or the confirm popup, depending on the box
 * flyweight.
 */
using Swift;
using Swift.Infra;

using UIBase;
using NGameObject.NControl.NItemPopup.NData;
using NGameProcess.NField.NFunction.NItemPopup;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using Logic.NTable.NFlyweight.NBag;
using UIBase.NComponent;
using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw.NCommon;
using Logic.NFeature;
using Logic.NTable.NFlyweight.NItem;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse {
    public class Box : NBase.NObject.IHandler {
        public Box() { }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() {
            //< @ 박스 사용
            var info = (NGameObject.NControl.NItemPopup.NData.Info)UIBase.NComponent.Static.Instance.Temp.Key;
            
            // Nothing is set up when the popup holds no item.
            if (info.ItemFeature == null) {
                return;
            }

            // A fresh BoxData on each press means choices and space figures from an earlier press
            // do not carry over.
            info.SetContentsData(new NGameObject.NControl.NItemPopup.NData.ContentsData.BoxData());
            // Writes the needed and lacking space straight into the new BoxData through its out
            // fields. The choice tree passed in is the one just created.
            NFunction.NItemPopup.NInnerPopupSet.NDraw.NCommon.Common.IsUseBox_EnoughBagSpace(info.ItemFeature, info.ContentsData.Box.ChoiceTree, out info.ContentsData.Box.NeedSpace, out info.ContentsData.Box.LackSpace);

            // Choice boxes close all item popups before opening the choice popup. Other boxes open
            // the confirm popup on top of the item popup.
            if (info.ItemFeature.Base.Flyweight.Box.UseChoice) {
                NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
                NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Open(NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupBoxInfoChoicePopup, info);
            } else {
                NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Open(NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupBoxInfoConfirmPopup, info);
            }
        }
    }
}
