/*
 * Handles a button on the consumable item info popup and fills the rate info popup once it has
 * loaded. Releasing the button opens a fixed web page through the toy facade. When the rate info
 * popup finishes loading, LoadCompleteRateInfoPopup wires its close and tab buttons and enables
 * it. It then reads the popup's rate flyweight and adds one list row per normal sub-info entry,
 * showing grade, class, level, transaction info and rate.
 */
using System.Collections.Generic;
using Swift.Infra;
using UIBase.NComponent.NList;
using UIBase.NObject.NList;
using ClientLogic.Table.NFlyweight.NLanguage;
using Flyweight = ClientLogic.Table.NFlyweight.NRandomBox.RateInfo.Flyweight;

namespace NGameProcess.NField.NHandler.NControl.NItemInfoConsume
{
    public class RateInfo : NBase.NObject.IHandler
    {
        public RateInfo()
        {
        }

        #region IButton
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
            // The address is fixed, so the button does not depend on the focused item.
            NGameObject.NToy.Static.Instance.Facade.ShowWeb("http://m.publisher.example/terms/120");
        }
        #endregion // IButton

        #region API - LoadComplete
        /// <summary>
        /// The popup instance must already be stored on the field object before this runs.
        /// </summary>
        public void LoadCompleteRateInfoPopup(NGameObject.NObject.NField.NControl.RateInfoPopup objectControl)
        {
            var fieldObject = NGameObject.NObject.Static.Instance.Field;
            // Checks that the loaded control is the same instance the field holds, because every
            // later step reads the popup through the field.
            Trace.Assert(objectControl == fieldObject.RateInfoPopup);
            fieldObject.RateInfoPopup.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NRateInfoPopup.CloseButton();
            fieldObject.RateInfoPopup.Control.NormalTabDisableButton.Handler = new NGameProcess.NField.NHandler.NControl.NRateInfoPopup.NormalTabDisableButton();
            fieldObject.RateInfoPopup.Control.SpecialTabDisableButton.Handler = new NGameProcess.NField.NHandler.NControl.NRateInfoPopup.SpecialTabDisableButton();
            fieldObject.RateInfoPopup.Control.Enable(true);
            Flyweight flyweight = fieldObject.RateInfoPopup.RateInfoFlyweight;
            // With no flyweight, the popup stays enabled with its buttons wired but shows no title
            // and no rows.
            if (flyweight == null)
            {
                return;
            }
            fieldObject.RateInfoPopup.Control.Title.SetText(fieldObject.RateInfoPopup.RateInfoTitle, false);
            // The special tab is disabled when it has no entries, although only the normal entries
            // fill the list below.
            if (flyweight.SpecialSubInfoTree.Count == 0)
            {
                fieldObject.RateInfoPopup.Control.SpecialTabDisableButton.Disable();
            }
            foreach (KeyValuePair<int, Flyweight.TSubInfo> eachRateInfo in flyweight.NormalSubInfoTree)
            {
                ListItem listItem = new ListItem();
                UIListItem uiListItem = fieldObject.RateInfoPopup.Control.ItemList.Add(listItem, true);
                NGameObject.NControl.RateInfoPopupListItem objectControl_RateInfo = uiListItem as NGameObject.NControl.RateInfoPopupListItem;
                // Count is read after Add, so the first row (count 1) keeps its sprite and the
                // second (count 2) gets the blank one, which alternates the rows.
                int i = fieldObject.RateInfoPopup.Control.ItemList.Count % 2;
                if (i == 0)
                {
                    objectControl_RateInfo.SetBlankSprite();
                }

                Flyweight.TSubInfo subInfo = eachRateInfo.Value;

                string grade = Language.Static.Instance.GetMessage(subInfo.Grade.Value);
                objectControl_RateInfo.ItemText.SetText("[777777]" + grade, false);

                string classString = Language.Static.Instance.GetMessage(subInfo.Class.Value);
                objectControl_RateInfo.ClassText.SetText("[777777]" + classString, false);

                objectControl_RateInfo.LevelText.SetText("[777777]" + subInfo.Level.Value, false);

                string transaction = Language.Static.Instance.GetMessage(subInfo.TransactionInfo.Value);
                objectControl_RateInfo.TransactionText.SetText("[777777]" + transaction, false);

                // The stored rate is scaled by 0.0001, so 2500 becomes 0.25, which the P2 format
                // shows as a percentage with two decimals, about 25.00%.
                float rateValue = subInfo.Rate.Value * 0.0001f;
                string rateString = string.Format("{0:P2}", rateValue);
                objectControl_RateInfo.RateText.SetText("[777777]" + rateString, false);
            }
        }
        #endregion // API - LoadComplete
    }
}
