/*
 * Moves the character creation cloth choice to the next entry, wrapping to 0 past the end of
 * ClothList. Without a creature it does nothing. Otherwise it applies the index through
 * SelectCustomizeEquip, passing the current ShoesOffset unchanged, and reruns InitializeCustomize.
 * Then it sets both cloth arrows with SetState(true, true) and colors the label COLOR_ACTIVE.
 */
using System;
using NBase.NObject;
using NGameObject.NObject;
using CharacterCreate = NGameProcess.NLobby.NFunction.CharacterCreate;
using NGameObject.NControl;
using NObject = NGameObject.NObject;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate
{
	public class ClothNext : IHandler
	{
		public 	ClothNext()
		{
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
			Lobby lobby = NObject.Static.Instance.Lobby;
			if (lobby.CharacterCreate2.Creature == null)
				return;

			CharacterCreate2 control = lobby.CharacterCreate2.Control;
			
			int i = control.CustomizeDialog.ClothOffset + 1;
			// With four cloths at offset 3, i becomes 4, which equals the count, so it wraps to 0.
			if (control.CustomizeDialog.ClothList.Count <= i)
				i = 0;
			
			CharacterCreate.SelectCustomizeEquip( lobby.CharacterCreate2.Creature, i, control.CustomizeDialog.ShoesOffset );
			CharacterCreate.InitializeCustomize();
			
			// cloth Color
			control.CustomizeDialog.ClothPrevButton.SetState(true, true);
			control.CustomizeDialog.ClothNextButton.SetState(true, true);
			control.CustomizeDialog.ClothText.SetColor( control.CustomizeDialog.COLOR_ACTIVE );
		}
	}
}
