/*
 * Tab touch sets the express key and sends the friends-location request; point touches are
 * ignored.
 */
namespace NGameProcess.NField.NFunction.NWorldMap
{
	public class Friend : IStrategy
	{
		public void TouchTab()
		{
			WorldMap.SetPointExpress("wm_iconbar_icon06");
			Logic.NPerform.NGame.NUser.QA_ReadFriendsLocation.Send();
		}
		
		public void TouchPoint( NGameObject.NObject.NField.NControl.NMapSet.NWorldMap.Point point )
		{
		}
	}
}
