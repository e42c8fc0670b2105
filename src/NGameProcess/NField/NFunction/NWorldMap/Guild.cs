/*
 * Tab touch sets the express key and sends the guilder-location request; point touches are
 * ignored.
 */
namespace NGameProcess.NField.NFunction.NWorldMap
{
	public class Guild : IStrategy
	{
		public void TouchTab()
		{
			WorldMap.SetPointExpress("wm_iconbar_icon07");
			Logic.NPerform.NGame.NGuild.QA_ReadGuilderLocation.Send();
		}
		
		public void TouchPoint( NGameObject.NObject.NField.NControl.NMapSet.NWorldMap.Point point )
		{
		}
	}
}
