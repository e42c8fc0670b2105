/*
 * Button handlers for the MegaphoneNH megaphone UI. Button passes a chat-ban check, then opens the
 * keyboard with Megaphone.CallbackInput. Close closes that UI and the keyboard. Submit repeats the
 * ban check, rejects an empty message, filters and trims the text, then loads the submit
 * confirmation popup; once it has loaded, the popup opens in its normal or high layout according
 * to the focused item's megaphone category.
 */
using UnityEngine;
using NGameObject.NObject;
using Swift.Infra;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NStatic;

namespace NGameProcess.NField.NHandler.NControl.NMegaphoneNH
{
    public class Button : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {
            #region 강제 블락
            Logic.NFeature.NProperty.TimeRecordAccount.Stock chatBanTimeRecord = Logic.Static.Entity.Account.TimeRecord.ChatBan;
            // Same chat-ban check as in Submit: while the ban end time is still ahead of server
            // time, the press only shows the ChatBan_Default notice and the keyboard stays closed.
            if (chatBanTimeRecord.dateTime > Swift.Infra.Clock.Static.ServerTime.LocalTime())
            {
                SystemMessage.Notify("ChatBan_Default");
                return;
            }
            #endregion

            NGameProcess.NStatic.Keyboard.Open(new NGameObject.NObject.NStatic.Keyboard.InputCallback(NGameProcess.NField.NFunction.Megaphone.CallbackInput), true);
        }
    }

    public class Close : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {
            // Type.normalHight selects this UI for CloseUI, just as Type.megaphoneItem selects the
            // item megaphone UI.
            NField.NFunction.Megaphone.CloseUI(NField.NFunction.Megaphone.Type.normalHight);
            NGameProcess.NStatic.Keyboard.Close();
        }
    }

    public class Submit : NBase.NObject.IHandler
    {
        private Logic.NFeature.Item focusItem;
        public Submit(Logic.NFeature.Item focusItem)
        {
            this.focusItem = focusItem;
        }

        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {
            #region 강제 블락
            Logic.NFeature.NProperty.TimeRecordAccount.Stock chatBanTimeRecord = Logic.Static.Entity.Account.TimeRecord.ChatBan;
            if (chatBanTimeRecord.dateTime > Swift.Infra.Clock.Static.ServerTime.LocalTime())
            {
                SystemMessage.Notify("ChatBan_Default");
                return;
            }
            #endregion

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NObject.NField.NControl.MegaphoneNH megaphoneNH = NGameObject.NObject.Static.Instance.Field.MegaphoneNH;
            NGameObject.NControl.MegaphoneNH megaphoneControl = megaphoneNH.Control;

            // This path has no selected-item check; an empty message is the only input rejected
            // before filtering.
            if (megaphoneNH.message.Equals(string.Empty))
            {
                NGameProcess.NField.NFunction.Megaphone.OpenMessageZeroPopup();
                return;
            }

            // 블랙리스트 처리
            Swift.Infra.NLanguage.ChattingVocabulary chatingVocabulary = ClientLogic.Table.NFlyweight.NSlang.ChattingSlnag.Static.Instance.Vocabulary;
            string replaceString = string.Empty;
            chatingVocabulary.ReplaceBlackList(megaphoneNH.message, out replaceString);
            megaphoneNH.message = replaceString;

            // Filtering runs first, so the limit applies to the replaced text; messages of
            // MaxMessageLength characters or fewer are kept whole.
            if (megaphoneControl.MaxMessageLength < megaphoneNH.message.Length)
                megaphoneNH.message = megaphoneNH.message.Substring(0, megaphoneControl.MaxMessageLength);


            // Only one submit popup exists at a time; a press while one is present returns here
            // after the stored message has already been updated.
            if (field.MegaphoneSubmitPopup != null)
                return;

            field.MegaphoneSubmitPopup = NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MegaphoneSubmitPopup>.Load(LoadCompleteUI);
            field.MegaphoneSubmitPopup.FocusItem = focusItem;
        }

        public void LoadCompleteUI(NGameObject.NObject.NField.NControl.MegaphoneSubmitPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == field.MegaphoneSubmitPopup);
            field.MegaphoneSubmitPopup.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NMegaphoneSubmitPopup.Close();
            field.MegaphoneSubmitPopup.Control.SubmitButton.Handler = new NGameProcess.NField.NHandler.NControl.NMegaphoneSubmitPopup.Submit(field.MegaphoneSubmitPopup.FocusItem);

            Logic.NFeature.Item focusItem = this.focusItem;
            NGameObject.NControl.MegaphoneSubmitPopup megaphoneSubmitPopup = NGameObject.NObject.Static.Instance.Field.MegaphoneSubmitPopup.Control;

            // focusItem and its megaphone flyweight must be non-null here. Category Normal opens
            // the normal layout, and every other category opens the high layout.
            if (focusItem.Base.Flyweight.Megaphone.Category == Logic.NTable.NFlyweight.NItem.Item.BinaryMegaphone.ECategory.Normal)
                megaphoneSubmitPopup.NomalOpen();
            else
                megaphoneSubmitPopup.HightOpen();
        }
    }
}
