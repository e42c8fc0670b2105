/*
 * Like DevCommandOpen: on release it shows the dev command selection set and sends 'Help
 * DevCommand' to request the command list.
 */
using UnityEngine;

using NGameObject.NObject;
using NGameProcess.NStatic;


namespace NGameProcess.NField.NHandler.NControl.NOption
{
    public class EasyDevCommandTouchInput : NBase.NObject.IHandler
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
			control.SelectDevCommandSet.SetActive(true);

            Logic.NPerform.NGame.NDevelop.CQ_Command.Send("Help DevCommand");
		}
		#endregion

	}
}
