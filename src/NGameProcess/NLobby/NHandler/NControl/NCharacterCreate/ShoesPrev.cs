/*
 * On release, steps the shoes choice of the character being created back by one, wrapping to the
 * last entry before the first, and applies it with the current cloth offset. The press is ignored
 * while no creature exists.
 */
using System;

using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate
{
    public class ShoesPrev : NBase.NObject.IHandler
    {
        public ShoesPrev() { }

        public void OnDown() { }

        public void OnLongDown() { }

        public void OnHover() { }

        public void OnUp()
        {
            NGameObject.NObject.Lobby childObject = NGameObject.NObject.Static.Instance.Lobby;
            if (childObject.CharacterCreate2.Creature == null) { return; }

            NGameObject.NControl.CharacterCreate2 control = NGameObject.NObject.Static.Instance.Lobby.CharacterCreate2.Control;
            Int32 prevOffset = control.CustomizeDialog.ShoesOffset - 1;
            // With 4 shoes and offset 0, the previous offset is -1, so it wraps to the last index,
            // 3.
            if (0 > prevOffset) { prevOffset = control.CustomizeDialog.ShoesList.Count - 1; }

            // The call takes both the cloth and the shoes offset, so the current cloth offset is
            // passed along unchanged.
            NGameProcess.NLobby.NFunction.CharacterCreate.SelectCustomizeEquip(childObject.CharacterCreate2.Creature, control.CustomizeDialog.ClothOffset, prevOffset);
        }
    }
}
