/*
 * On release, opens a fixed terms web page through the toy facade. The other input events do
 * nothing.
 */
using NBase.NObject;
using NGameObject.NToy;
namespace NGameProcess.NField.NHandler.NControl.NLevelRewardNewPopup
{
	public class Detail : IHandler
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
