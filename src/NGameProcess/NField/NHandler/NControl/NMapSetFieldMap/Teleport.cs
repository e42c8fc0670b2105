/*
 * Opens the item teleport popup for the world focused on the field map when the button is
 * released.
 */
using NBase.NObject;

using NGameProcess.NField.NFunction.NUI;

using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NHandler.NControl.NMapSetFieldMap
{
	public class Teleport : IHandler
	{
		public Teleport()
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
			NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point focusPoint = field.FieldMap.FocusPoint;
			Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight focusDummy = field.FieldMap.FocusDummy;

			// A focused point is required, while the focus dummy may be null and is passed on
			// unchanged.
			if (focusPoint == null)
			{
				SystemMessage.Notify("Item_TeleportItem_NoneSelectWorld");
				return;
			}

			// The star-force flag and portal name are taken from the field map, where
			// SelectNavigationItem sets them.
			bool isStarForce = field.FieldMap.IsStarForce;
			string starForcePortalName = field.FieldMap.StarForcePortalName;
			
             NField.NFunction.ItemTeleport.OpenPopup(field.FieldMap.TeleportItem, focusPoint.WorldFlyweight, focusDummy, isStarForce, starForcePortalName);
		}
	}
}
