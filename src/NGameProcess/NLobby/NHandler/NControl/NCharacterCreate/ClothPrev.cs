/*
 * Moves the character creation cloth choice to the previous entry, wrapping to the last entry of
 * ClothList below 0. Without a creature it does nothing. Otherwise it applies the index through
 * SelectCustomizeEquip with the current ShoesOffset and reruns InitializeCustomize. Then it sets
 * both cloth arrows with SetState(true, true) and colors the label COLOR_ACTIVE.
 */
using NBase.NObject;
using NGameObject.NObject;
using CharacterCreate = NGameProcess.NLobby.NFunction.CharacterCreate;
using NGameObject.NControl;
using NObject = NGameObject.NObject;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate
{
	public class ClothPrev : IHandler
	{
		public 	ClothPrev()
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
			
			int i = control.CustomizeDialog.ClothOffset - 1;
			// At offset 0, i is -1 and wraps to Count - 1, which is 3 for four cloths.
			if (0 > i)
				i = control.CustomizeDialog.ClothList.Count - 1;
			
			CharacterCreate.SelectCustomizeEquip( lobby.CharacterCreate2.Creature, i, control.CustomizeDialog.ShoesOffset );
			CharacterCreate.InitializeCustomize();
			
			// cloth Color
			control.CustomizeDialog.ClothPrevButton.SetState(true, true);
			control.CustomizeDialog.ClothNextButton.SetState(true, true);
			control.CustomizeDialog.ClothText.SetColor( control.CustomizeDialog.COLOR_ACTIVE );
		}
	}
}
