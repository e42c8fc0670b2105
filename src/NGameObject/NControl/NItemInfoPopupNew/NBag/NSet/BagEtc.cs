/*
 * Sets up the item-info popup for a bag item that has only a close button and a drop button.
 * InitSetting runs first. It hides the drop button, gives the close and drop buttons their click
 * handlers, and pushes the close button onto StackBackButton. Open accepts only the Default open
 * type: it fills the shared popup through Etc.BasePopupSetting and turns the drop button back on.
 * Any other open type returns false and leaves the drop button hidden. The multiple-open,
 * multiple-close and valuation hooks do nothing here.
 */
using Logic.NFeature;
using NGameObject.NControl.NItemInfoPopupNew.NCommon;
using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
using PopupBagInfo = NGameObject.NObject.NField.NControl.ItemInfoPopup.BagInfo;
using NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEtc;
using UIBase.NComponent;

namespace NGameObject.NControl.NItemInfoPopupNew.NBag.NSet
{
    public class BagEtc : ISet
    {
        public BaseEtc BaseEtc;
        public CUIButton BtnDrop;

        public override void InitSetting(InfoData infoData)
        {
            var item = infoData as PopupBagInfo;

            // The drop button is hidden here so that only a successful Default Open shows it
            // again, through SettingButton_Default.
            BtnDrop.gameObject.SetActive(false);

            BaseEtc.BtnClose.Handler = new Close();
            BtnDrop.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NEtc.BtnDrop();
            StackBackButton.Push(BaseEtc.BtnClose);
        }

        public override bool Open(InfoData infoData)
        {
            var item = infoData as PopupBagInfo;

            // The numeric OpenType is cast to BagInfo.OpenType. Only Default is handled, so the
            // caller gets false for every other value.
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
            // The shared close button and item display live on BaseEtc, so the Etc helper fills
            // them and this set only adds the drop button.
            Etc.BasePopupSetting(this.BaseEtc, bagInfo);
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
            this.BtnDrop.gameObject.SetActive(true);
        }
    }
}
