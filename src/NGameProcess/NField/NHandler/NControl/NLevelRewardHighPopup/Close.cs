/*
 * Closes the high level-reward popup through LevelRewardHighPopup.Close when tapped.
 */
namespace NGameProcess.NField.NHandler.NControl.NLevelRewardHighPopup
{
    public class Close : NBase.NObject.IHandler
    {
        public void OnDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            NField.NFunction.LevelRewardHighPopup.Close();
        }

        public void OnLongDown()
        {
        }
    }
}
