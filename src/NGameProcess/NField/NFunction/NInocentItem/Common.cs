/// <summary>
/// 이노센트 주문서
/// </summary>
namespace NGameProcess.NField.NFunction.NInocentItem {
    /// <summary>
    /// Static entry points for the innocence scroll popup, held in Field.InocentItemPopup: pick an
    /// equipment, confirm, and the server resets its options.
    /// </summary>
    public class Common {
        /// <summary>
        /// 공용 UI 열기
        /// </summary>
        static public void Open(Logic.NFeature.Item item) {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            if (featureObject.InocentItemPopup != null) {
                return;
            }

            featureObject.InocentItemPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.InocentItemPopup>.Load(LoadComplete);
            // useItem is the scroll being spent.
            featureObject.InocentItemPopup.useItem = item;
        }

        /// <summary>
        /// 공용 UI 닫기
        /// </summary>
        static public void Close() {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            if (featureObject.InocentItemPopup == null) {
                return;
            }

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.InocentItemPopup>.Unload(featureObject.InocentItemPopup);
            featureObject.InocentItemPopup = null;
        }

        static private void LoadComplete(NGameObject.NObject.NField.NControl.InocentItemPopup objectControl) {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == featureObject.InocentItemPopup);

            // The item info popup is closed so the two popups do not show at the same time.
            if (featureObject.ItemInfoPopup != null) {
                NGameProcess.NField.NFunction.NItemInfoPopup.ItemInfoPopup.Close();
            }
            objectControl.Control.Enable(true);

            // Every popup starts on the item-selection screen.
            SetPopup_SelectItem();
        }

        /// <summary>
        /// 아이템 선택 화면 셋팅
        /// </summary>
        static public void SetPopup_SelectItem() {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            featureObject.InocentItemPopup.Control.PopupEnable(NGameObject.NControl.InocentItemPopup.Type.SelectItem);
            featureObject.InocentItemPopup.Control.InocentItemSelectItem.SetPopup();
        }

        /// <summary>
        /// 확인 팝업 셋팅: the target's options are kept to compare with after the reset.
        /// </summary>
        static public void SetPopup_Confirm(Logic.NFeature.Item item) {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            featureObject.InocentItemPopup.setTargetItem(item);
            NGameObject.NControl.InocentItemPopup popupControl = featureObject.InocentItemPopup.Control;
            popupControl.PopupEnable(NGameObject.NControl.InocentItemPopup.Type.Confirm);
            popupControl.InocentItemConfirm.SetPopup();
        }

        /// <summary>
        /// 재료 아이템 사용 요청
        /// </summary>
        static public void Handle_Confirm() {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            // If no target was chosen, the popup closes and no request goes to the server.
            if (featureObject.InocentItemPopup.targetItem == null) {
                Close();
                return;
            }

            // The request carries the spent scroll's number first and the target's number second.
            Logic.NPerform.NGame.NItem.QA_UseInocent.Send(featureObject.InocentItemPopup.useItem.Base.ItemNo, featureObject.InocentItemPopup.targetItem.Base.ItemNo);
        }

        /// <summary>
        /// Cancelling the confirm screen goes back to selection.
        /// </summary>
        static public void Handle_CancleConfirm() {
            SetPopup_SelectItem();
        }

        /// <summary>
        /// A scroll that can never lower an option (no subtract range) is a perfect one.
        /// </summary>
        static public bool isPerfect(ref Logic.NFeature.Item useItem) {
            Logic.NTable.NFlyweight.NItem.Item.BinaryInocent inocent = useItem.Base.Flyweight.Inocent;
            return false == inocent.Null && false == inocent.SubUse;
        }
    }
}
