/*
 * Moves the character creation body choice to the previous entry, wrapping to the last entry of
 * BodyList below 0. Without a creature it does nothing. Otherwise it applies the index through
 * CharacterCreate.SelectCustomizeBody and reruns InitializeCustomize. Then it sets both body
 * arrows with SetState(true, true) and colors the label COLOR_ACTIVE.
 */
using NBase.NObject;
using NGameObject.NObject;
using CharacterCreate = NGameProcess.NLobby.NFunction.CharacterCreate;
using NGameObject.NControl;
using NObject = NGameObject.NObject;


namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate
{
	public class BodyPrev : IHandler
	{
		public 	BodyPrev()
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
			
			int i = control.CustomizeDialog.BodyOffset - 1;
			// At offset 0, i is -1 and wraps to Count - 1, which is 2 for three bodies.
			if (0 > i)
				i = control.CustomizeDialog.BodyList.Count - 1;
			
			CharacterCreate.SelectCustomizeBody( lobby.CharacterCreate2.Creature, i );
			CharacterCreate.InitializeCustomize();

			
			// body Color
			control.CustomizeDialog.BodyPrevButton.SetState(true, true);
			control.CustomizeDialog.BodyNextButton.SetState(true, true);
			control.CustomizeDialog.BodyText.SetColor( control.CustomizeDialog.COLOR_ACTIVE );
		}
	}
}
