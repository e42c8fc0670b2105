/*
 * Closes the field map and world map on release, unloading each through its Loader and clearing
 * the Field reference. A map that is already null is skipped, so pressing again after both are
 * closed does nothing.
 */
using NBase.NObject;

using NGameProcess.NField.NFunction.NUI;

using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

using NGameProcess.NField.NFunction.NResource.NUI;

using Logic.NPerform.NGame.NUser;

namespace NGameProcess.NField.NHandler.NControl.NMapSetFieldMap
{
	public class Close : IHandler
	{
		public Close()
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

			if (field.FieldMap != null)
			{
				Loader<FieldMap>.Unload(field.FieldMap);

				field.FieldMap = null;
			}

			if (field.WorldMap != null)
			{
				Loader<NGameObject.NObject.NField.NControl.WorldMap>.Unload(field.WorldMap);

				field.WorldMap = null;
			}
		}
	}
}
