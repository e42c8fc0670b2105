/*
 * Marks world-map points for quests in the field's ProcessList. After setting its express key,
 * each quest's Active.DummyCode is resolved through Agent.SearchWorldsContainsNPC to worlds, and
 * the ExpressIcon of every world group found in PointTree is activated. TouchPoint is empty.
 */
namespace NGameProcess.NField.NFunction.NWorldMap
{
	public class ProgressQuest : IStrategy
	{
		public void TouchTab()
		{
			WorldMap.SetPointExpress("wm_iconbar_icon03");
			
			NGameObject.NObject.Field	field	= NGameObject.NObject.Static.Instance.Field;
			
			foreach ( Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight quest in field.Quest.ProcessList )
			{
				if ( quest.Active.DummyCode == null )
				{
					continue;
				}
				
				System.Collections.Generic.List< Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight > worldList;
				Agent.SearchWorldsContainsNPC(quest.Active.DummyCode, out worldList);
				foreach (var world in worldList) {
					var worldGroup = world.WorldGroup;
					if (worldGroup == null) {
						continue;
					}
					
					// A group shared by several quests or worlds is simply activated again.
					if (field.WorldMap.PointTree.ContainsKey(worldGroup)) {
						field.WorldMap.PointTree[worldGroup].PointObject.ExpressIcon.gameObject.SetActive(true);
					}
				}
			}
		}
		
		public void TouchPoint( NGameObject.NObject.NField.NControl.NMapSet.NWorldMap.Point point )
		{
		}
	}
}
