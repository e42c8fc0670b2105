/*
 * Refuses to start following when the user's battler is not enabled, and shows the
 * "CannotUseAutoMove" notice instead. Otherwise it marks this as a friend follow and sends the
 * request to open the friend follow list.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NHandler.NControl.NUserList.NFriendFollow;
using Logic.NPerform.NGame.NUser;
using Logic.NFeature;
namespace NGameProcess.NField.NHandler.NControl.NUserList
{
	public class FriendFollow : IHandler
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
			if (!global::Logic.Static.Entity.User.Property.Battler.IsEnable)
			{
				SystemMessage.Notify("CannotUseAutoMove");
				return;
			}
			// Clearing the flag here makes BtnFollow and ConfirmFriendFollow take their friend
			// branch rather than their party branch.
			global::Logic.Static.Entity.User.Property.Player.CallPartyFollow = false;
			QA_OpenFriendFollow.Send();
		}
	}
}
