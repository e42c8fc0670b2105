/*
 * Starts following the party leader. If the user's battler is not enabled, it shows a
 * cannot-auto-move notice and stops. Otherwise it sets CallPartyFollow on the player and sends the
 * open-friend-follow request.
 */
using Logic.NPerform;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NUserList
{
    public class PartyLeaderFollow : global::NBase.NObject.IHandler
    {
        public PartyLeaderFollow()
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
            if (false == Logic.Static.Entity.User.Property.Battler.IsEnable)
            {
                SystemMessage.Notify("CannotUseAutoMove");
                return;
            }
            
            Logic.Static.Entity.User.Property.Player.CallPartyFollow = true;
            Logic.NPerform.NGame.NUser.QA_OpenFriendFollow.Send();
        }
    }
}
