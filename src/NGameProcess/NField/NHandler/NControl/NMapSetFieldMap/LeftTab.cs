/*
 * Switches the field map's navigation tab. The navigation list is emptied and its empty-state set
 * is shown first. Then RoadMap.ChangeTab receives the tab value read from the shared UI
 * component's Temp.Key, which is converted to int and then to FieldMap.ETab.
 */
using NBase.NObject;

using NGameProcess.NField.NFunction.NUI;

using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

using UIBase.NComponent;

namespace NGameProcess.NField.NHandler.NControl.NMapSetFieldMap
{
	public class LeftTab : IHandler
	{
		public LeftTab()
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
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			field.FieldMap.Control.NavigationList.RemoveAll();
			field.FieldMap.Control.NavigationListEmptySet.SetActive(true);

			int e = (int)UIBase.NComponent.Static.Instance.Temp.Key;
			NGameProcess.NField.NFunction.RoadMap.ChangeTab((NGameObject.NObject.NField.NControl.FieldMap.ETab)e);
		}
	}
}
