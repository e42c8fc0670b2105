/*
 * A duty tab handler whose four input callbacks, OnUp included, all have empty bodies.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl.NDuty;
using Logic.NPerform.NGame.NDuty;

namespace NGameProcess.NField.NHandler.NControl.NDuty
{
	class Tab : IHandler
    {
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
