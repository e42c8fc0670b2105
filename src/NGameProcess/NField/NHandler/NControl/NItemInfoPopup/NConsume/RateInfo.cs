/*
 * OnUp only opens a web page through the facade's ShowWeb. LoadCompleteRateInfoPopup is a rate
 * info popup load callback. It attaches the close and tab handlers, enables the popup and, when a
 * rate info flyweight is set, fills the title. It disables the special tab when that tab has no
 * entries and adds one list row per normal sub-info entry, showing grade, class, level,
 * transaction text and the rate as a percentage.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NConsume
{
using NGameObject;
using NGameProcess.NField.NHandler.NControl;
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using Logic.NFeature;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using Flyweight = ClientLogic.Table.NFlyweight.NRandomBox.RateInfo.Flyweight;
using UIBase.NComponent.NList;
using ClientLogic.Table.NFlyweight.NLanguage;
using Static = NGameObject.NObject.Static;

public class RateInfo: IHandler
{
    public RateInfo()
    {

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
        NGameObject.NToy.Static.Instance.Facade.ShowWeb("http://m.gamesite.example/terms/120");
    }

    public void LoadCompleteRateInfoPopup(RateInfoPopup objectControl)
    {
        Field Field = Static.Instance.Field;
        // Asserts the loaded object is the popup stored on Field before configuring it through
        // Field.
        Swift.Infra.Trace.Assert(objectControl == Field.RateInfoPopup);

        Field.RateInfoPopup.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NRateInfoPopup.CloseButton();
        Field.RateInfoPopup.Control.NormalTabDisableButton.Handler = new NGameProcess.NField.NHandler.NControl.NRateInfoPopup.NormalTabDisableButton();
        Field.RateInfoPopup.Control.SpecialTabDisableButton.Handler = new NGameProcess.NField.NHandler.NControl.NRateInfoPopup.SpecialTabDisableButton();

        Field.RateInfoPopup.Control.Enable();

        Flyweight rateInfo = Field.RateInfoPopup.RateInfoFlyweight;

        // With no flyweight, the popup stays enabled with its handlers, but the title and list are
        // left empty.
        if (rateInfo == null)
            return;

        Field.RateInfoPopup.Control.Title.SetText(Field.RateInfoPopup.RateInfoTitle, false);
        // With no special sub-info entries, the special tab's button is disabled.
        if (rateInfo.SpecialSubInfoTree.Count == 0)
            Field.RateInfoPopup.Control.SpecialTabDisableButton.Disable();

        foreach (global::System.Collections.Generic.KeyValuePair<int, Flyweight.TSubInfo> pair in rateInfo.NormalSubInfoTree)
        {
            ListItem ItemData = new ListItem();
            UIBase.NObject.NList.UIListItem newListItem = Field.RateInfoPopup.Control.ItemList.Add(ItemData);
            NGameObject.NControl.RateInfoPopupListItem RateinfoPopupListItemData = newListItem as NGameObject.NControl.RateInfoPopupListItem;

            // Count is read after Add, so the first row gives 1 % 2 = 1 and keeps its sprite,
            // while the second gives 0 and gets the blank sprite; every even row alternates this
            // way.
            int count = Field.RateInfoPopup.Control.ItemList.Count % 2;
            if(0 == count)
            {
                RateinfoPopupListItemData.SetBlankSprite();
            }

            Flyweight.TSubInfo subInfo = pair.Value;
             
            string grade = Language.Static.Instance.GetMessage(subInfo.Grade.Value);
            // Every text in the row carries the same [777777] prefix in front of its value.
            RateinfoPopupListItemData.ItemText.SetText("[777777]" + grade, false);

            string job = Language.Static.Instance.GetMessage(subInfo.Class.Value);
            RateinfoPopupListItemData.ClassText.SetText("[777777]" + job, false);

            RateinfoPopupListItemData.LevelText.SetText("[777777]" + subInfo.Level.Value, false);

            string transaction = Language.Static.Instance.GetMessage(subInfo.TransactionInfo.Value);
            RateinfoPopupListItemData.TransactionText.SetText("[777777]" + transaction, false);

            // Rates are stored scaled by 10000: 1234 * 0.0001 = 0.1234, which the P2 format turns
            // into 12.34 % (spacing and symbol follow the current culture).
            float percentRate = subInfo.Rate.Value * 0.0001f;
            string message = string.Format("{0:P2}", percentRate);
            RateinfoPopupListItemData.RateText.SetText("[777777]" + message, false);
        }
    }
}
}
