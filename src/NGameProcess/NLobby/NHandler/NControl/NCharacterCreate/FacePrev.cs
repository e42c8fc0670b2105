/*
 * Moves the character creation face choice to the previous entry, wrapping to the last entry of
 * FaceList below 0. Without a creature it does nothing. Otherwise it applies the index through
 * CharacterCreate.SelectCustomizeFace and reruns InitializeCustomize. Then it sets both face
 * arrows with SetState(true, true) and colors the label COLOR_ACTIVE.
 */
using NBase.NObject;
using NGameObject.NObject;
using CharacterCreate = NGameProcess.NLobby.NFunction.CharacterCreate;
using NGameObject.NControl;
using NObject = NGameObject.NObject;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate
{
	public class FacePrev : IHandler
	{
		public 	FacePrev()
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
			
			int i = control.CustomizeDialog.FaceOffset - 1;
			// At offset 0, i is -1 and wraps to Count - 1, which is 2 for three faces.
			if (0 > i)
				i = control.CustomizeDialog.FaceList.Count - 1;
			
			CharacterCreate.SelectCustomizeFace( lobby.CharacterCreate2.Creature, i );
			CharacterCreate.InitializeCustomize();

			
			// face Color
			control.CustomizeDialog.FacePrevButton.SetState(true, true);
			control.CustomizeDialog.FaceNextButton.SetState(true, true);
			control.CustomizeDialog.FaceText.SetColor( control.CustomizeDialog.COLOR_ACTIVE );
		}
	}
}
