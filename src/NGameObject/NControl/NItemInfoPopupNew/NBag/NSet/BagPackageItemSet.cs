/*
 * Sets up the item-info popup for a bag package item, built on a BasePackageItemsSet. InitSetting
 * gives the set's close button a Close handler and pushes it onto StackBackButton. Open accepts
 * only the Default open type and returns false for the others. Its SettingBasePopup and
 * SettingButton calls reach Default branches with empty bodies. On this path Open changes nothing
 * on screen and only reports whether the open type is supported. The multiple-open, multiple-close
 * and valuation hooks are empty.
 */
using Logic.NFeature;
using NGameObject.NControl.NItemInfoPopupNew.NCommon;
using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
using PopupBagInfo = NGameObject.NObject.NField.NControl.ItemInfoPopup.BagInfo;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon;

namespace NGameObject.NControl.NItemInfoPopupNew.NBag.NSet
{
    public class BagPackageItemSet : ISet
    {
        public BasePackageItemsSet BasePackageItemsSet;

        public override void InitSetting(InfoData infoData)
        {
            var item = infoData as PopupBagInfo;

            BasePackageItemsSet.BtnClose.Handler = new Close();
            StackBackButton.Push(BasePackageItemsSet.BtnClose);
        }

        public override bool Open(InfoData infoData)
        {
            var item = infoData as PopupBagInfo;

            var openType = (BagInfo.OpenType)item.OpenType;
            switch (openType)
            {
            case BagInfo.OpenType.Default:
                SettingBasePopup(item);
                SettingButton(item);
                break;
            default:
                return false;
            }

            return true;
        }

        public override void MultipleOpen(InfoData infoData)
        {
        }
        public override void MultipleClose()
        {
        }

        public override void ValuationEffectStart(InfoData infoData)
        {
        }

        /// <summary>
        /// This dispatches on OpenType again. A value other than Default falls through the switch
        /// and does nothing.
        /// </summary>
        private void SettingBasePopup(PopupBagInfo bagInfo)
        {
            var openType = (BagInfo.OpenType)bagInfo.OpenType;
            switch (openType)
            {
            case BagInfo.OpenType.Default:
                this.SettingBasePopup_Default(bagInfo);
                break;
            }
        }

        private void SettingBasePopup_Default(PopupBagInfo bagInfo)
        {
        }

        private void SettingButton(PopupBagInfo bagInfo)
        {
            var openType = (BagInfo.OpenType)bagInfo.OpenType;
            switch (openType)
            {
            case BagInfo.OpenType.Default:
                this.SettingButton_Default(bagInfo);
                break;
            }
        }

        private void SettingButton_Default(PopupBagInfo bagInfo)
        {
        }
    }
}
