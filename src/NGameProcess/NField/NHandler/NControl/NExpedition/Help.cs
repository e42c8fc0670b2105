/*
 * Opens the expedition help popup and lays out its entries. On the first open the list is empty,
 * so entries are built from localized messages: a count message parsed as an integer, then one
 * message per index, with each item's collider height matched to its label. Later opens reuse the
 * items already built and only re-run SortList, which stacks the entries downward from the list's
 * start position.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpedition
{
    using ClientLogic.Table.NFlyweight.NLanguage;
    using NBase.NObject;
    using NGameObject.NControl;
    using NGameObject.NControl.NExpedition;
    using NGameProcess.NField;
    using NGameProcess.NField.NFunction;
    using System;
    using UIBase.NComponent;
    using UIBase.NComponent.NList;
    using UIBase.NObject;
    using UIBase.NObject.NList;
    using UnityEngine;

    public class Help : IHandler
    {
        public void OnDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnUp()
        {
            Expedition control = NGameObject.NObject.Static.Instance.Field.Expedition.Control;
            control.InfoPopup.HelpPopup.gameObject.SetActive(true);
            // The popup's close button is pushed onto StackBackButton as soon as the popup is
            // shown.
            StackBackButton.Push(control.InfoPopup.HelpPopup.BtnClose);
            if (control.InfoPopup.HelpPopup.HelpList.Count != 0)
            {
                this.SortList();
            }
            else
            {
                string message = global::ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Expedition_InfoPopup_Help_Message_Count");
                int num = 0;
                // A count message that is not a number is logged as a handled exception and
                // treated as 0, so no items are added.
                try
                {
                    num = int.Parse(message);
                }
                catch (Exception exception)
                {
                    Crittercism.LogHandledException(exception);
                    num = 0;
                }
                string textMessage = string.Empty;
                for (int i = 0; i < num; i++)
                {
                    HelpInfo item = control.InfoPopup.HelpPopup.HelpList.Add(new global::UIBase.NComponent.NList.ListItem(), true) as HelpInfo;
                    // Message keys run from the prefix plus 0 up to the prefix plus count minus 1.
                    textMessage = global::ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Expedition_InfoPopup_Help_Message_" + i);
                    item.TextDiscription.SetText(textMessage, false);
                    // The box collider's y size is set to the label height so the hit area follows
                    // the text; x and z keep their sizes.
                    BoxCollider component = item.GetComponent<Collider>() as BoxCollider;
                    Vector3 size = component.size;
                    size.y = item.TextDiscription.Label.height;
                    component.size = size;
                }
                this.SortList();
            }
        }

        /// <summary>
        /// Places each item so its centre sits half its label height below the running offset, then
        /// advances the offset by label height plus Interval. For example, with start y 0, interval
        /// 10 and heights 40 and 60, the centres land at -20 and -80.
        /// </summary>
        private void SortList()
        {
            HelpPopup helpPopup = NGameObject.NObject.Static.Instance.Field.Expedition.Control.InfoPopup.HelpPopup;
            float num = 0f;
            for (int i = 0; i < helpPopup.HelpList.Count; i++)
            {
                global::UIBase.NComponent.NList.ListItem listItem = helpPopup.HelpList.ListItem[i];
                HelpInfo item = listItem.Item as HelpInfo;
                Vector2 vector = new Vector2(helpPopup.HelpList.StartLocalPosition.x, helpPopup.HelpList.StartLocalPosition.y);
                vector.y -= num + (((float) item.TextDiscription.Label.height) * 0.5f);
                listItem.Item.transform.localPosition = vector;
                num += item.TextDiscription.Label.height + helpPopup.HelpList.Interval;
            }
        }
    }
}
