/*
 * Handles release of the submit button in the megaphone popup. It reads the megaphone item held in
 * FocusItem and branches on that item's megaphone category. For each text line of the matching
 * field control, it passes the line through the chat vocabulary's black-list replacement, cuts it
 * to the control's MaxMessageLength, and sends the request for that category with the item number.
 * The three-line, item and fallback branches then close their own popup and the bag. Every branch
 * ends by running the Close handler resolved in this namespace. The press, long-press and hover
 * events do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NField.NControl.NTransactionSet;

using Logic.NFeature;

using Logic.NTable.NFlyweight;



namespace NGameProcess.NField.NHandler.NControl.NMegaphoneSubmitPopup
{
    internal class Submit : NBase.NObject.IHandler
    {
        /// <summary>
        /// The megaphone item being used. Its category picks the branch in OnUp, and its ItemNo
        /// goes into every send request. It is set only by the constructor.
        /// </summary>
        private Item FocusItem;
        public Submit(Item focusItem)
        {
            FocusItem = focusItem;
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
            // Runs before any category test, so it happens on every submit, whichever branch
            // follows.
            NFunction.NUI.Menu.ReleaseMemory();
            Item item = FocusItem;
            // The categories are tested in order: ThreeLine, Megaphone, Item, and then the else
            // branch for everything else.
            if (item.Base.Flyweight.Megaphone.Category == Logic.NTable.NFlyweight.NItem.Item.BinaryMegaphone.ECategory.ThreeLine)
            {
                MegaphoneThreeLine megaphoneThreeline = NGameObject.NObject.Static.Instance.Field.MegaphoneThreeLine;
                Swift.Infra.NLanguage.ChattingVocabulary chatVocabulary = ClientLogic.Table.NFlyweight.NSlang.ChattingSlnag.Static.Instance.Vocabulary;
                string strResult_Lag = string.Empty;

                // The filtered text comes back through the out argument and overwrites the stored
                // line, so the field itself now holds what will be sent.
                chatVocabulary.ReplaceBlackList(megaphoneThreeline.MegaphoneChatValueFirst, out strResult_Lag);
                megaphoneThreeline.MegaphoneChatValueFirst = strResult_Lag;

                // The length check runs after filtering, so it measures the replaced text. With
                // MaxMessageLength 40, a 45-character line keeps its first 40 characters. A line
                // of exactly 40 characters is left as it is.
                if (megaphoneThreeline.Control.MaxMessageLength < megaphoneThreeline.MegaphoneChatValueFirst.Length)
                {
                    megaphoneThreeline.MegaphoneChatValueFirst = megaphoneThreeline.MegaphoneChatValueFirst.Substring(0, megaphoneThreeline.Control.MaxMessageLength);
                }

                strResult_Lag = string.Empty;
                chatVocabulary.ReplaceBlackList(megaphoneThreeline.MegaphoneChatValueSecond, out strResult_Lag);
                megaphoneThreeline.MegaphoneChatValueSecond = strResult_Lag;

                if (megaphoneThreeline.Control.MaxMessageLength < megaphoneThreeline.MegaphoneChatValueSecond.Length)
                {
                    megaphoneThreeline.MegaphoneChatValueSecond = megaphoneThreeline.MegaphoneChatValueSecond.Substring(0, megaphoneThreeline.Control.MaxMessageLength);
                }

                strResult_Lag = string.Empty;
                chatVocabulary.ReplaceBlackList(megaphoneThreeline.MegaphoneChatValueThird, out strResult_Lag);
                megaphoneThreeline.MegaphoneChatValueThird = strResult_Lag;

                if (megaphoneThreeline.Control.MaxMessageLength < megaphoneThreeline.MegaphoneChatValueThird.Length)
                {
                    megaphoneThreeline.MegaphoneChatValueThird = megaphoneThreeline.MegaphoneChatValueThird.Substring(0, megaphoneThreeline.Control.MaxMessageLength);
                }

                // The list order (first, second, third) is the order the lines are passed to the
                // send request.
                List<string> threelist = new List<string>();
                threelist.Add(megaphoneThreeline.MegaphoneChatValueFirst);
                threelist.Add(megaphoneThreeline.MegaphoneChatValueSecond);
                threelist.Add(megaphoneThreeline.MegaphoneChatValueThird);


                Logic.NPerform.NGame.NItem.QA_UseMegaphoneThreeLine.Send(threelist, item.Base.ItemNo);
                // After sending, the three-line popup is closed, and then the bag is closed
                // through its own Close handler.
                NBase.NObject.IHandler handler = new NGameProcess.NField.NHandler.NControl.NMegaphone.NMegaphoneThree.Close();
                handler.OnUp();
                NBase.NObject.IHandler handlerTransToBag = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.Close();
                handlerTransToBag.OnUp();
            }
            else if (item.Base.Flyweight.Megaphone.Category == Logic.NTable.NFlyweight.NItem.Item.BinaryMegaphone.ECategory.Megaphone)
            {

                // Same filter-then-truncate steps as the three-line branch, but over four lines.
                Megaphone megaphone = NGameObject.NObject.Static.Instance.Field.Megaphone;
                Swift.Infra.NLanguage.ChattingVocabulary chatVocabulary = ClientLogic.Table.NFlyweight.NSlang.ChattingSlnag.Static.Instance.Vocabulary;
                string strResult_Lag = string.Empty;

                chatVocabulary.ReplaceBlackList(megaphone.MegaphoneChatValueFirst, out strResult_Lag);
                megaphone.MegaphoneChatValueFirst = strResult_Lag;

                if (megaphone.Control.MaxMessageLength < megaphone.MegaphoneChatValueFirst.Length)
                {
                    megaphone.MegaphoneChatValueFirst = megaphone.MegaphoneChatValueFirst.Substring(0, megaphone.Control.MaxMessageLength);
                }

                strResult_Lag = string.Empty;
                chatVocabulary.ReplaceBlackList(megaphone.MegaphoneChatValueSecond, out strResult_Lag);
                megaphone.MegaphoneChatValueSecond = strResult_Lag;

                if (megaphone.Control.MaxMessageLength < megaphone.MegaphoneChatValueSecond.Length)
                {
                    megaphone.MegaphoneChatValueSecond = megaphone.MegaphoneChatValueSecond.Substring(0, megaphone.Control.MaxMessageLength);
                }

                strResult_Lag = string.Empty;
                chatVocabulary.ReplaceBlackList(megaphone.MegaphoneChatValueThird, out strResult_Lag);
                megaphone.MegaphoneChatValueThird = strResult_Lag;

                if (megaphone.Control.MaxMessageLength < megaphone.MegaphoneChatValueThird.Length)
                {
                    megaphone.MegaphoneChatValueThird = megaphone.MegaphoneChatValueThird.Substring(0, megaphone.Control.MaxMessageLength);
                }

                strResult_Lag = string.Empty;
                chatVocabulary.ReplaceBlackList(megaphone.MegaphoneChatValueFourth, out strResult_Lag);
                megaphone.MegaphoneChatValueFourth = strResult_Lag;

                if (megaphone.Control.MaxMessageLength < megaphone.MegaphoneChatValueFourth.Length)
                {
                    megaphone.MegaphoneChatValueFourth = megaphone.MegaphoneChatValueFourth.Substring(0, megaphone.Control.MaxMessageLength);
                }

                List<string> fourlist = new List<string>();
                fourlist.Add(megaphone.MegaphoneChatValueFirst);
                fourlist.Add(megaphone.MegaphoneChatValueSecond);
                fourlist.Add(megaphone.MegaphoneChatValueThird);
                fourlist.Add(megaphone.MegaphoneChatValueFourth);

                // This branch sends only. It closes neither its popup nor the bag, so the final
                // Close after the if-chain is the only handler run.
                Logic.NPerform.NGame.NItem.QA_UseMegaphone.Send(fourlist, item.Base.ItemNo);
            }
            else if (item.Base.Flyweight.Megaphone.Category == Logic.NTable.NFlyweight.NItem.Item.BinaryMegaphone.ECategory.Item)
            {
                MegaphoneItem megaphoneitem = NGameObject.NObject.Static.Instance.Field.MegaphoneItem;
                Swift.Infra.NLanguage.ChattingVocabulary chatVocabulary = ClientLogic.Table.NFlyweight.NSlang.ChattingSlnag.Static.Instance.Vocabulary;
                NGameObject.NObject.Field rField = NGameObject.NObject.Static.Instance.Field;
                // The item chosen in the item-megaphone popup. Its flyweight supplies the language
                // code, and its ItemNo is sent as the linked item.
                MegaphoneItem.SelectItem itemflyweight = rField.MegaphoneItem.SelItem;

                string strResult_Lag = string.Empty;
                string strLanguage = string.Empty;

                chatVocabulary.ReplaceBlackList(megaphoneitem.message, out strResult_Lag);
                megaphoneitem.message = strResult_Lag;

                if (megaphoneitem.Control.MaxMessageLength < megaphoneitem.message.Length)
                {
                    megaphoneitem.message = megaphoneitem.message.Substring(0, megaphoneitem.Control.MaxMessageLength);
                }

                // The language prefix is looked up after truncation. When found, "[ name ] " is
                // put in front of the message, so the prefix is not counted against
                // MaxMessageLength. When the lookup returns null, the message is sent without a
                // prefix.
                var language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(itemflyweight.Flyweight.Language);

                if (language != null)
                {
                    strLanguage = "[ " + language.Msg.Value + " ] ";
                    megaphoneitem.message = strLanguage + megaphoneitem.message;
                }

                // Sends the final text with two item numbers: the megaphone item's number, then
                // the selected linked item's number.
                Logic.NPerform.NGame.NItem.QA_UseMegaphoneItem.Send(megaphoneitem.message, item.Base.ItemNo, itemflyweight.LogicItem.Base.ItemNo);

                NBase.NObject.IHandler handler = new NGameProcess.NField.NHandler.NControl.NMegaphoneItem.Close();
                handler.OnUp();
                NBase.NObject.IHandler handlerTransToBag = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.Close();
                handlerTransToBag.OnUp();
            }
            else
            {
                // Catches every category not matched above. The text is filtered and truncated for
                // all of them, but only Normal and Hight send a request. Any other category closes
                // the popups without sending.
                MegaphoneNH megaphonenh = NGameObject.NObject.Static.Instance.Field.MegaphoneNH;
                Swift.Infra.NLanguage.ChattingVocabulary chatVocabulary = ClientLogic.Table.NFlyweight.NSlang.ChattingSlnag.Static.Instance.Vocabulary;
                string strResult_Lag = string.Empty;

                chatVocabulary.ReplaceBlackList(megaphonenh.message, out strResult_Lag);
                megaphonenh.message = strResult_Lag;

                if (megaphonenh.Control.MaxMessageLength < megaphonenh.message.Length)
                {
                    megaphonenh.message = megaphonenh.message.Substring(0, megaphonenh.Control.MaxMessageLength);
                }

                if (item.Base.Flyweight.Megaphone.Category == Logic.NTable.NFlyweight.NItem.Item.BinaryMegaphone.ECategory.Normal)
                {
                    Logic.NPerform.NGame.NItem.QA_UseMegaphoneNormal.Send(megaphonenh.message, item.Base.ItemNo);
                }
                else if (item.Base.Flyweight.Megaphone.Category == Logic.NTable.NFlyweight.NItem.Item.BinaryMegaphone.ECategory.Hight)
                {
                    Logic.NPerform.NGame.NItem.QA_UseMegaphoneHight.Send(megaphonenh.message, item.Base.ItemNo);
                }

                NBase.NObject.IHandler handler = new NGameProcess.NField.NHandler.NControl.NMegaphoneNH.Close();
                handler.OnUp();
                NBase.NObject.IHandler handlerTransToBag = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.Close();
                handlerTransToBag.OnUp();
            }

            // Runs after whichever branch was taken, including the Megaphone branch.
            NBase.NObject.IHandler back = new Close();
            back.OnUp();
        }
    }
}
