/*
 * Sends 'Help Cheat' on release and changes no UI itself; the other events are empty.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NOption
{
    public class EasyDevCommandOpen : NBase.NObject.IHandler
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
            Logic.NPerform.NGame.NDevelop.CQ_Command.Send("Help Cheat");
		}
		#endregion

	}
}
