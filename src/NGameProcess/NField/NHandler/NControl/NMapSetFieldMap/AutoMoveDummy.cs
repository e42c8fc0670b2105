/*
 * Checks whether the world focused on the field map can be reached by auto-move and tells the user
 * when it cannot. Each failed check shows a notice and stops. The checks fail when no point is
 * focused, when the focused world is the user's current world, or when the world is missing from
 * the current world group's AutoMoveList.
 */
using NBase.NObject;

using NGameProcess.NField.NFunction.NUI;

using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

using NGameProcess.NField.NFunction.NResource.NUI;

using ClientLogic.Table.NFlyweight.NItem;

using ClientLogic.Table.NFlyweight.NLanguage;
using ClientLogic.Table.NFlyweight.NWorld;

using ClientLogic.Table.NFlyweight.NDummy;
using Logic.NFeature.NProperty;
using Logic.NTable.NFlyweight.NWorld;

namespace NGameProcess.NField.NHandler.NControl.NMapSetFieldMap
{
	public class AutoMoveDummy : IHandler
	{
		public AutoMoveDummy()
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

			// Nothing happens while a map-set popup is already open.
			if (field.MapSetPopup != null)
			{
				return;
			}

			NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point focusPoint = field.FieldMap.FocusPoint;

			if (focusPoint == null)
			{
				SystemMessage.Notify("FieldMap_AutoMove_NoneSelectWorld");
				return;
			}

			Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight myWorldBinaryFlyweight = Logic.Static.Entity.User.Property.World.Flyweight;

			if (focusPoint.WorldFlyweight == myWorldBinaryFlyweight)
			{
				SystemMessage.Notify("FieldMap_CurrentRegion");
				return;
			}

            bool isMovablePlace = false;
            // The focus counts as movable when any AutoMoveList entry of the current group refers
            // to the same world flyweight. A reachable world ends the handler with no notice.
            foreach (Logic.NTable.NFlyweight.NWorld.WorldGroup.WorldElement worldGroupWorldElement in myWorldBinaryFlyweight.WorldGroup.AutoMoveList)
            {
                Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight worldList = worldGroupWorldElement.Flyweight;
                if (worldList == focusPoint.WorldFlyweight)
                {
                    isMovablePlace = true;
                    break;
                }
            }
            if (isMovablePlace)
                return;
               

			SystemMessage.Notify("FieldMap_AutoMove_FarPlace");
		}
	}
}
