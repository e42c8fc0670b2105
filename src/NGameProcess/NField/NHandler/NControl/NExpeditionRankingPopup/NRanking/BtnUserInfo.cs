/*
 * Handles a ranking row and holds the character number given at construction. On release it closes
 * the ranking popup, then sends a mini-view request for that character.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpeditionRankingPopup.NRanking
{
    using NBase.NObject;
    using NGameObject.NControl;
    using NGameProcess.NField.NFunction;
    using UIBase.NComponent.NList;
    using UIBase.NObject;

    public class BtnUserInfo : IHandler
    {
        public ulong charNo;

        public BtnUserInfo(ulong charNo)
        {
            this.charNo = charNo;
        }

        public void OnDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnUp()
        {
            NGameProcess.NField.NFunction.NExpedition.Ranking.Close();
            global::Logic.NPerform.NGame.NUser.QA_UserMiniView.Send(this.charNo);
        }
    }
}
