/*
 * Hides the option control's dev command selection set on release. It only deactivates the set,
 * which DevCommandOpen activates again.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NOption
{
    public class DevCommandClose : NBase.NObject.IHandler
	{
		#region IHandler implements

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
            var ui = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.Option control = ui.Option.Control;

			control.SelectDevCommandSet.SetActive(false);
		}
		#endregion

	}
}
