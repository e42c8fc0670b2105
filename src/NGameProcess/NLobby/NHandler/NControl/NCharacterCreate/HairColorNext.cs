/*
 * Moves the character creation hair color choice to the next entry and applies it through
 * SelectCustomizeHairColor, then reruns InitializeCustomize. Without a creature it does nothing.
 * Unlike the other customize handlers, it wraps against HairColor.Static.Instance.DefaultList
 * rather than a dialog list. Then it sets both hair color arrows with SetState(true, true) and
 * colors the label COLOR_ACTIVE.
 */
using System;
using NBase.NObject;
using NGameObject.NObject;
using CharacterCreate = NGameProcess.NLobby.NFunction.CharacterCreate;
using NGameObject.NControl;
using Logic.NTable.NFlyweight.NCustomize;
using NObject = NGameObject.NObject;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate
{
	public class HairColorNext : IHandler
	{
		public 	HairColorNext()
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
			
			int i = control.CustomizeDialog.HairColorOffset + 1;
			// With five default colors at offset 4, i becomes 5, which equals the count, so it
			// wraps to 0.
			if (HairColor.Static.Instance.DefaultList.Count <= i)
				i = 0;
			
			CharacterCreate.SelectCustomizeHairColor( lobby.CharacterCreate2.Creature, i );
			CharacterCreate.InitializeCustomize();

			
			// hair Color
			control.CustomizeDialog.HairColorPrevButton.SetState(true, true);
			control.CustomizeDialog.HairColorNextButton.SetState(true, true);
			control.CustomizeDialog.HairColorText.SetColor( control.CustomizeDialog.COLOR_ACTIVE );
		}
	}
}
