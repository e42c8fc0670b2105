/*
 * Sends the time extension request for the public elite wait room on release. The other press
 * events are ignored.
 */
using UnityEngine;

using UIBase.NComponent;
using NGameObject.NObject;
using NGameObject.NControl.NEliteWaitRoom;


namespace NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NPublicRoom
{
	public class BtnExtend : NBase.NObject.IHandler
	{
		public BtnExtend() {}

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
			Logic.NPerform.NGame.NElite.CQ_TimeExtend.Send();
		}
	}
}
