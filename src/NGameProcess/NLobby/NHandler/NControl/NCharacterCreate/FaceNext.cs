/*
 * Moves the character creation face choice to the next entry, wrapping to 0 past the end of
 * FaceList. Without a creature it does nothing. Otherwise it applies the index through
 * CharacterCreate.SelectCustomizeFace and reruns InitializeCustomize. Then it sets both face
 * arrows with SetState(true, true) and colors the face label COLOR_ACTIVE.
 */
using System;
using NBase.NObject;
using NGameObject.NObject;
using CharacterCreate = NGameProcess.NLobby.NFunction.CharacterCreate;
using NGameObject.NControl;
using NObject = NGameObject.NObject;


namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate
{
	public class FaceNext : IHandler
	{
		public 	FaceNext()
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
			
			int i = control.CustomizeDialog.FaceOffset + 1;
			// With three faces at offset 2, i becomes 3, which equals the count, so it wraps to 0.
			if (control.CustomizeDialog.FaceList.Count <= i)
				i = 0;
			
			CharacterCreate.SelectCustomizeFace( lobby.CharacterCreate2.Creature, i );
			CharacterCreate.InitializeCustomize();
			
			// face Color
			control.CustomizeDialog.FacePrevButton.SetState(true, true);
			control.CustomizeDialog.FaceNextButton.SetState(true, true);
			control.CustomizeDialog.FaceText.SetColor( control.CustomizeDialog.COLOR_ACTIVE );
		}
	}
}
