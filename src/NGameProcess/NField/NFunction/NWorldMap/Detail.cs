/*
 * Tab touch hides point info and turns point name tags on; point touches do nothing.
 */
namespace NGameProcess.NField.NFunction.NWorldMap
{
	public class Detail : IStrategy
	{
		public void TouchTab()
		{
			WorldMap.HidePointInfo();
			WorldMap.SetPointNameTag( true );
		}
		
		public void TouchPoint( NGameObject.NObject.NField.NControl.NMapSet.NWorldMap.Point point )
		{
		}
	}
}
