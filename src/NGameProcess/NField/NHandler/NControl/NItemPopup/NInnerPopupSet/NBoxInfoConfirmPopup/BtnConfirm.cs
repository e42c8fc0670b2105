/*
 * Confirm button of the box confirmation popup, which routes the box-opening flow three ways. It
 * closes its own popup first. Then it opens the fail popup when the box reports missing bag space,
 * sends the plain open-box request for a box without choice, or opens the choice confirmation
 * popup, whose confirm sends the choice request.
 */
using Logic.NPerform.NGame.NItem;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NBoxInfoConfirmPopup
{
    public class BtnConfirm : NBase.NObject.IHandler
    {
        private ItemPopupBoxInfoConfirmPopup boxInfoConfirmPopup;
        
        public BtnConfirm(ItemPopupBoxInfoConfirmPopup boxInfoConfirmPopup)
        {
            this.boxInfoConfirmPopup = boxInfoConfirmPopup;
        }

        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            // Info is taken before the popup is closed and then handed to whichever popup opens
            // next.
            NGameObject.NControl.NItemPopup.NData.Info info = boxInfoConfirmPopup.Info;

            NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Close(
                NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupBoxInfoConfirmPopup);

            // Any positive LackSpace, for example 1, leads to the fail popup and no request is
            // sent.
            if (0 < info.ContentsData.Box.LackSpace) {
                NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Open(
                    NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupBoxInfoFailPopup,
                    info);
                return;
            }

            // A box without UseChoice is opened straight away by item number.
            bool check = info.ItemFlyweight.Box.UseChoice;
            if (!check) {
                QA_OpenBoxPackage.Send(info.ItemFeature.Base.ItemNo);
                return;
            }

            // A choice box needs one more confirmation, which reuses the same Info and its
            // ChoiceTree.
            NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.Static.Instance.Open(
                NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupBoxInfoChoiceConfirmPopup, info);
        }
    }
}
