/*
 * Shows details for the item picked in the step upgrade popup, choosing between two paths with a
 * branch define. When the define is set, it builds open data for the shared item popup and opens
 * it at once. Otherwise it loads the item info popup through the UI loader, and LoadComplete
 * finishes the setup. On that path the load only starts when no info popup is present, so a press
 * while one is open does nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NStepUpgradePopup
{
    using NBase.NObject;
    using NGameObject.NObject;
    using NGameObject.NObject.NField;
    using NGameProcess.NField.NFunction.NUI;
    using Logic.NFeature;
    using NGameObject.NControl.NItemPopup.NData;
    using static NGameObject.NControl.NItemPopup.Types;

    public class SelectItemInfo : IHandler
    {
        private Item selectItem;
        public SelectItemInfo(Item selectItem)
        {
            this.selectItem = selectItem;
        }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08])
            {
                // 아이템 팝업 재 리팩토링
                OpenPopupData openPopupData = new OpenPopupData();
                // Uses no contents type and a multi-button layout. CompareOpenType is null, so
                // only the selected item is shown, with no comparison item.
                openPopupData.BaseOpenType = new OpenPopupData.OpenType(ContentsType.None, ButtonType.Multi, null, true);
                openPopupData.CompareOpenType = null;

                openPopupData.ItemFeature = selectItem;
                openPopupData.ItemFlyweight = selectItem.Base.Flyweight;

                NFunction.NItemPopup.ItemPopup.Open(openPopupData);
            }
            else
            {
                Field field = NGameObject.NObject.Static.Instance.Field;

                if (field.ItemInfoPopup == null)
                {
                    // LoadComplete reaches the popup through field.ItemInfoPopup rather than its
                    // parameter, so it relies on this assignment being in place by the time it
                    // runs.
                    field.ItemInfoPopup = NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Load(LoadComplete);
                }
            }
        }

        /// <summary>
        /// Prepares the loaded info popup for upgrade viewing from the item stored at construction.
        /// FocusItem is set before the suit refresh, which reads that focus item.
        /// </summary>
        private void LoadComplete(NGameObject.NObject.NField.NControl.ItemInfoPopup objectControl)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            field.ItemInfoPopup.Control.Enable(true);
            field.ItemInfoPopup.FocusItem = selectItem;

            // The close button gets a fresh equipment-info Close handler each time the popup is
            // set up.
            field.ItemInfoPopup.Control.EquipInfoPopupSet.CloseButton.Handler = new NItemInfoEquipment.Close();
            field.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.Upgrade);
            // The bag and suit sets are hidden in upgrade view; the suit data refresh below still
            // runs on the focus item.
            field.ItemInfoPopup.Control.EquipInfoPopupSet.BagSet.gameObject.SetActive(false);
            field.ItemInfoPopup.Control.EquipInfoPopupSet.SuitSet.gameObject.SetActive(false);

            // Suit갱신
            NFunction.NUI.ItemInfoPopup.ShowSuitItem(field.ItemInfoPopup.FocusItem);
        }
    }
}
