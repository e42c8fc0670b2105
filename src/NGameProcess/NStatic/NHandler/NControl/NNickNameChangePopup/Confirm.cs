/*
 * Validates the nickname held by the nickname change popup, sends a rename request and then closes
 * the keyboard. Checks run in a fixed order: not empty, within the lobby config's minimum and
 * maximum length, accepted by IsNameRegular, and passing the slang blacklist; the first failure
 * shows its notice and stops. In the lobby, notices use lobby system messages and the request
 * carries the popup's CharNo; elsewhere they use field messages and the ItemHandle.
 */
using System;
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NNickNameChangePopup
{
    public class Confirm : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NObject.NStatic.NControl.NickNameChangePopup popup = NGameObject.NObject.NStatic.Static.Instance.NickNameChangePopup;
            if (null == popup) { return; }

            string nickName = popup.NewNickName;

            // Lobby presence decides both where notices appear and which request is sent; the two
            // branches run identical checks.
            if (null != NGameObject.NObject.Static.Instance.Lobby)
            {
                if (string.IsNullOrEmpty(nickName))
                {
                    NGameProcess.NLobby.NFunction.NUI.SystemMessage.Notify("CharacterCreate_EmptyNickName");
                    return;
                }

                // For example, with limits 2 and 12, a 1-character name fails here and a
                // 13-character name fails at the next check. Length counts UTF-16 code units, so a
                // surrogate pair counts as 2.
                if (Logic.NConfig.Static.NLogic.Lobby.MinCharacterNameLength > nickName.Length)
                {
                    NGameProcess.NLobby.NFunction.NUI.SystemMessage.Notify("CharacterCreate_NotUseNickname");
                    return;
                }

                if (Logic.NConfig.Static.NLogic.Lobby.MaxCharacterNameLength < nickName.Length)
                {
                    // Too long and too short share one notice key.
                    NGameProcess.NLobby.NFunction.NUI.SystemMessage.Notify("CharacterCreate_NotUseNickname");
                    return;
                }

                bool regular = NBase.NObject.Static.Instance.Regular.IsNameRegular(nickName);
                if (!regular)
                {
                    NGameProcess.NLobby.NFunction.NUI.SystemMessage.Notify("NickName_Create_NotRegular");
                    return;
                }

                // The blacklist sees a lowercased copy, while the name that is sent keeps its
                // original casing.
                string nickNameLower = nickName.ToLower();
                Swift.Infra.NLanguage.NicknameVocabulary vocabulary = ClientLogic.Table.NFlyweight.NSlang.NicknameSlang.Static.Instance.Vocabulary;
                bool checkList = vocabulary.CheckBlackList(nickNameLower);
                // A false result from CheckBlackList rejects the name.
                if (!checkList)
                {
                    NGameProcess.NLobby.NFunction.NUI.SystemMessage.Notify("CharacterCreate_NotUseNickname");
                    return;
                }

                Logic.NPerform.NGame.NJoin.QA_ChangeCharacterName.Send(popup.CharNo, nickName);
            }
            else
            {
                // The checks run in the same order as in the lobby branch but are reported through
                // field system messages.
                if (string.IsNullOrEmpty(nickName))
                {
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CharacterCreate_EmptyNickName");
                    return;
                }

                if (Logic.NConfig.Static.NLogic.Lobby.MinCharacterNameLength > nickName.Length)
                {
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CharacterCreate_NotUseNickname");
                    return;
                }

                if (Logic.NConfig.Static.NLogic.Lobby.MaxCharacterNameLength < nickName.Length)
                {
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CharacterCreate_NotUseNickname");
                    return;
                }

                bool regular = NBase.NObject.Static.Instance.Regular.IsNameRegular(nickName);
                if (!regular)
                {
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("NickName_Create_NotRegular");
                    return;
                }

                string nickNameLower = nickName.ToLower();
                Swift.Infra.NLanguage.NicknameVocabulary vocabulary = ClientLogic.Table.NFlyweight.NSlang.NicknameSlang.Static.Instance.Vocabulary;
                bool checkList = vocabulary.CheckBlackList(nickNameLower);
                if (!checkList)
                {
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CharacterCreate_NotUseNickname");
                    return;
                }

                Logic.NPerform.NGame.NItem.QA_NicknameChange.Send(popup.ItemHandle, nickName);
            }

            // Reached only after a request is sent; every failed check returns earlier and leaves
            // the keyboard open.
            Keyboard.Close();
        }
    }
}
