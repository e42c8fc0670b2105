/*
 * Sends the request to start the elite dungeon from the wait room. No client state changes here.
 */
using UnityEngine;
using UIBase.NComponent;


namespace NGameProcess.NField.NHandler.NControl.NEliteWaitRoom
{
	public class BtnStart : NBase.NObject.IHandler
	{
		public BtnStart() {}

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
			Logic.NPerform.NGame.NElite.CQ_Start.Send();
		}
	}
}
