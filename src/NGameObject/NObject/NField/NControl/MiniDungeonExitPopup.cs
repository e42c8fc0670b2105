/*
 * Holds no state and gives typed access to the mini dungeon exit popup's control.
 */
namespace NGameObject.NObject.NField.NControl
{
    public class MiniDungeonExitPopup : AObjectControl
    {
        public NGameObject.NControl.MiniDungeonExitPopup Control
        {
            get { return this.GetControl() as NGameObject.NControl.MiniDungeonExitPopup; }
        }
    }
}
