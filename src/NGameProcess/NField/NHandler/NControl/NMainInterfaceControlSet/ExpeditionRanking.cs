/*
 * On release, sends the request that opens the expedition ranking; the other events do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet
{
    public class ExpeditionRanking : NBase.NObject.IHandler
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
            Logic.NPerform.NGame.NExpedition.QA_RankingOpen.Send();
        }
    }
}
