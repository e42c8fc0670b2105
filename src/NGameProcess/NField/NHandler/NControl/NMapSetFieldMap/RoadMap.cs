/*
 * A handler whose four input callbacks, OnUp included, are all empty, so a control using it does
 * nothing when pressed.
 */
using NBase.NObject;

using NGameProcess.NField.NFunction.NUI;

using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NHandler.NControl.NMapSetFieldMap
{
	public class RoadMap : IHandler
	{
		public RoadMap()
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
		}
	}
}
