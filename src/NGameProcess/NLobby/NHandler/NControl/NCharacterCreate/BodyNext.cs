/*
 * Moves the character creation body choice to the next entry, wrapping to 0 past the end of
 * BodyList. Without a creature it does nothing. Otherwise it applies the index through
 * CharacterCreate.SelectCustomizeBody and reruns InitializeCustomize. Then it sets both body
 * arrows with SetState(true, true) and colors the body label COLOR_ACTIVE.
 */
using System;
using NBase.NObject;
using NGameObject.NObject;
using CharacterCreate = NGameProcess.NLobby.NFunction.CharacterCreate;
using NGameObject.NControl;
using NObject = NGameObject.NObject;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate
{
	public class BodyNext : IHandler
	{
		public 	BodyNext()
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
			
			int i = control.CustomizeDialog.BodyOffset + 1;
			// With three bodies at offset 2, i becomes 3, which equals the count, so it wraps to
			// 0.
			if (control.CustomizeDialog.BodyList.Count <= i)
				i = 0;

			CharacterCreate.SelectCustomizeBody( lobby.CharacterCreate2.Creature, i );
			CharacterCreate.InitializeCustomize();
			
			
			// body Color
			control.CustomizeDialog.BodyPrevButton.SetState(true, true);
			control.CustomizeDialog.BodyNextButton.SetState(true, true);
			control.CustomizeDialog.BodyText.SetColor( control.CustomizeDialog.COLOR_ACTIVE );
		}
	}
}
