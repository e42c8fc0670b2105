/*
 * Holds no state and gives typed access to the in-game buff purchase popup for mini dungeons.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class MiniDungeonInGameBuyBuffPopup : AObjectControl
    {
        public NGameObject.NControl.MiniDungeonInGameBuyBuffPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.MiniDungeonInGameBuyBuffPopup; }
        }
    }
}
