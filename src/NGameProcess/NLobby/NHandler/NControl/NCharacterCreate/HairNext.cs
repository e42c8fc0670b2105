/*
 * On release, moves the hair choice of the character being created to the next entry, wrapping to
 * the first after the last. It then re-initializes the customize view, sets both hair arrow
 * buttons with SetState(true, true) and colors the hair label with the active color.
 */
using System;

using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate
{
    public class HairNext : NBase.NObject.IHandler
    {
        public HairNext() { }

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
            Int32 nextOffset = control.CustomizeDialog.HairOffset + 1;
            // With 3 hairs and offset 2, the next offset is 3, which is not below 3, so it wraps
            // to 0.
            if (control.CustomizeDialog.HairList.Count <= nextOffset) { nextOffset = 0; }

            NGameProcess.NLobby.NFunction.CharacterCreate.SelectCustomizeHair(childObject.CharacterCreate2.Creature, nextOffset);
            NGameProcess.NLobby.NFunction.CharacterCreate.InitializeCustomize();
            control.CustomizeDialog.HairPrevButton.SetState(true, true);
            control.CustomizeDialog.HairNextButton.SetState(true, true);
            control.CustomizeDialog.HairText.SetColor(control.CustomizeDialog.COLOR_ACTIVE);
        }
    }
}
