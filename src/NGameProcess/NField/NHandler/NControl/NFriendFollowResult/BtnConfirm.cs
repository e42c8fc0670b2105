/*
 * Closes the friend-follow result control through its static Close when the confirm button is
 * released.
 */
namespace NGameProcess.NField.NHandler.NControl.NFriendFollowResult
{
    class BtnConfirm : NBase.NObject.IHandler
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
            NGameObject.NObject.NField.NControl.FriendFollowResult.Close();
        }
    }
}
