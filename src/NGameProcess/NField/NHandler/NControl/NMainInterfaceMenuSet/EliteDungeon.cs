/*
 * Menu button handler that acts only on release. If the user's battler is not enabled, it shows a
 * system message; otherwise it sends the CQ_OpenElite request.
 */
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NUI;
using Logic.NPerform.NGame.NElite;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
	public class EliteDungeon : NBase.NObject.IHandler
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
			if (!Logic.Static.Entity.User.Property.Battler.IsEnable)
			{
				// No request is sent in this branch.
				SystemMessage.Notify("CannotUseAutoMove");
			}
			else
			{
				CQ_OpenElite.Send();
			}
		}
	}
}
