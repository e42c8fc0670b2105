/*
 * Hides the easy dev command set on release by deactivating its game object; the set's input is
 * not reset here.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NOption
{
    public class EasyDevCommandClose : NBase.NObject.IHandler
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

			control.EasyDevCommandSet.gameObject.SetActive(false);
		}
		#endregion

	}
}
