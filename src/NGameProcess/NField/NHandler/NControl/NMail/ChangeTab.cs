/*
 * On release, switches the mailbox to the mail type in the UI temp key. It stores the type as
 * eTabType, moves the tab control to the type's integer value, and raises the game mail
 * OnChangeTab event with it.
 */
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl;
using Logic.NEvent;
namespace NGameProcess.NField.NHandler.NControl.NMail
{
	public class ChangeTab : IHandler
	{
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
			var type = (Logic.NFeature.NProperty.Mail.MailType)UIBase.NComponent.Static.Instance.Temp.Key;
			var mailBox = NGameObject.NObject.Static.Instance.Field.MailBox.Control;
			mailBox.eTabType = type ;
            mailBox.Tab.Change((int)type);

			Logic.NEvent.Static.GameMail.OnChangeTab(type);
		}
	}
}
