/*
 * Closes the expedition ranking popup on release through Ranking.Close; the press, hover and
 * long-press events are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpeditionRankingPopup
{
    using NBase.NObject;
    using NGameObject.NControl;
    using NGameProcess.NField.NFunction;
    using UIBase.NComponent.NList;
    using UIBase.NObject;

    public class Close : IHandler
    {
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
        }
    }
}
