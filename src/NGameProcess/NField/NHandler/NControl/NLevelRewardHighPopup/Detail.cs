/*
 * Opens a fixed web page through the Facade's ShowWeb on tap. Other input events do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NLevelRewardHighPopup
{
    public class Detail : NBase.NObject.IHandler
    {
        public void OnDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            NGameObject.NToy.Static.Instance.Facade.ShowWeb("http://m.publisher.example/terms/60");
        }

        public void OnLongDown()
        {
        }
    }
}
