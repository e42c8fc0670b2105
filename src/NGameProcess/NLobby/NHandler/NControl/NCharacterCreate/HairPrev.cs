/*
 * On release, moves the hair choice of the character being created to the previous entry, wrapping
 * to the last after the first. It then re-initializes the customize view, sets both hair arrow
 * buttons with SetState(true, true) and colors the hair label with the active color.
 */
using System;

using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate
{
    public class HairPrev : NBase.NObject.IHandler
    {
        public HairPrev() { }

        public void OnDown() { }

        public void OnLongDown() { }

        public void OnHover() { }

        public void OnUp()
        {
            NGameObject.NObject.Lobby childObject = NGameObject.NObject.Static.Instance.Lobby;
            // No creature has been created yet, so there is nothing to customize and the press is
            // ignored.
            if (childObject.CharacterCreate2.Creature == null) { return; }

            NGameObject.NControl.CharacterCreate2 control = NGameObject.NObject.Static.Instance.Lobby.CharacterCreate2.Control;
            Int32 prevOffset = control.CustomizeDialog.HairOffset - 1;
            // With 3 hairs and offset 0, the previous offset is -1, so it wraps to the last index,
            // 2.
            if (0 > prevOffset) { prevOffset = control.CustomizeDialog.HairList.Count - 1; }

            NGameProcess.NLobby.NFunction.CharacterCreate.SelectCustomizeHair(childObject.CharacterCreate2.Creature, prevOffset);
            NGameProcess.NLobby.NFunction.CharacterCreate.InitializeCustomize();
            control.CustomizeDialog.HairPrevButton.SetState(true, true);
            control.CustomizeDialog.HairNextButton.SetState(true, true);
            control.CustomizeDialog.HairText.SetColor(control.CustomizeDialog.COLOR_ACTIVE);
        }
    }
}
