/*
 * On release, closes the new level reward popup. It passes LevelRewardNewPopup.Close the group
 * read from the UI temp key, so the close applies to that group's popup.
 */
using Flyweight = Logic.NTable.NFlyweight.NLevelReward.LevelReward.Flyweight;
using NBase.NObject;
using NGameProcess.NField.NFunction;
using UIBase.NComponent;
namespace NGameProcess.NField.NHandler.NControl.NLevelRewardNewPopup
{
	public class Close : IHandler
	{
		public void OnDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			var group = (Flyweight.EGroup)UIBase.NComponent.Static.Instance.Temp.Key;
			LevelRewardNewPopup.Close(group);
		}

		public void OnLongDown()
		{
		}
	}
}
