/*
 * Reads an int from the shared UI temp key and the current field, and makes no other change.
 */
namespace NGameProcess.NField.NHandler.NControl.NRankingPopup
{
	public class GradeTab : NBase.NObject.IHandler
	{
		public GradeTab()
		{
		}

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
			int num = (int)UIBase.NComponent.Static.Instance.Temp.Key;
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
		}
	}
}
