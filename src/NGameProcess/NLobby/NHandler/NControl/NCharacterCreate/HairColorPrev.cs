/*
 * Moves the character creation hair color choice to the previous entry and applies it through
 * SelectCustomizeHairColor, then reruns InitializeCustomize. Without a creature it does nothing.
 * The wrap bound comes from HairColor.Static.Instance.DefaultList. Then it sets both hair color
 * arrows with SetState(true, true) and colors the label COLOR_ACTIVE.
 */
using NBase.NObject;
using NGameObject.NObject;
using CharacterCreate = NGameProcess.NLobby.NFunction.CharacterCreate;
using NGameObject.NControl;
using Logic.NTable.NFlyweight.NCustomize;
using NObject = NGameObject.NObject;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate
{
	public class HairColorPrev : IHandler
	{
		public 	HairColorPrev()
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
			
			int i = control.CustomizeDialog.HairColorOffset - 1;
			// At offset 0, i is -1 and wraps to Count - 1, which is 4 for five default colors.
			if (0 > i)
				i = HairColor.Static.Instance.DefaultList.Count - 1;
			
			CharacterCreate.SelectCustomizeHairColor( lobby.CharacterCreate2.Creature, i );
			CharacterCreate.InitializeCustomize();

			// hair Color
			control.CustomizeDialog.HairColorPrevButton.SetState(true, true);
			control.CustomizeDialog.HairColorNextButton.SetState(true, true);
			control.CustomizeDialog.HairColorText.SetColor( control.CustomizeDialog.COLOR_ACTIVE );
		}
	}
}
