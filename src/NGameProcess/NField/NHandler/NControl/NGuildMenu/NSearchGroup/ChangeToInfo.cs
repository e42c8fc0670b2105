/*
 * Switches the guild menu from the search view to the info view. It refreshes the guild info and
 * member list shown there, then sends CN_JoinList.
 */
using UnityEngine;

using NGameObject;
using NGameProcess;
using Logic;
using NGameObject.NControl.NGuildMenu;
using NObject = NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NSearchGroup
{
    public class ChangeToInfo : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NControl.GuildMenu control = NObject.Static.Instance.Field.GuildMenu.Control;
            control.SetType(NGameObject.NControl.GuildMenu.EType.Info);

            // The view type is set first, so the refreshes fill the info view that is now active.
            NFunction.Guild.RefreshGuildInfo();
            NFunction.Guild.RefreshGuilderList();

            Logic.NPerform.NGame.NGuild.CN_JoinList.Send(); // 가입 요청 리스트 쿼리
        }
    }
}
