/*
 * On release, steps the shoes choice of the character being created forward by one, wrapping to
 * the first entry after the last, and applies it with the current cloth offset. The press is
 * ignored while no creature exists.
 */
using System;

using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate
{
    public class ShoesNext : NBase.NObject.IHandler
    {
        public ShoesNext() { }

        public void OnDown() { }

        public void OnLongDown() { }

        public void OnHover() { }

        public void OnUp()
        {
            NGameObject.NObject.Lobby childObject = NGameObject.NObject.Static.Instance.Lobby;
            if (childObject.CharacterCreate2.Creature == null) { return; }

            NGameObject.NControl.CharacterCreate2 control = NGameObject.NObject.Static.Instance.Lobby.CharacterCreate2.Control;
            Int32 nextOffset = control.CustomizeDialog.ShoesOffset + 1;
            // With 4 shoes and offset 3, the next offset is 4, which is not below 4, so it wraps
            // to 0.
            if (control.CustomizeDialog.ShoesList.Count <= nextOffset) { nextOffset = 0; }

            // The call takes both the cloth and the shoes offset, so the current cloth offset is
            // passed along unchanged.
            NGameProcess.NLobby.NFunction.CharacterCreate.SelectCustomizeEquip(childObject.CharacterCreate2.Creature, control.CustomizeDialog.ClothOffset, nextOffset);
        }
    }
}
