/*
 * Marks world-map points for quests in the field's start list. TouchTab sets the express key,
 * then, for each quest with an Active.DummyCode, asks Agent.SearchWorldsContainsNPC for worlds and
 * turns on the ExpressIcon of each matching PointTree entry; TouchPoint does nothing.
 */
namespace NGameProcess.NField.NFunction.NWorldMap
{
	public class AvailableQuest : IStrategy
	{
		public void TouchTab()
		{
			WorldMap.SetPointExpress("wm_iconbar_icon02");
			
			NGameObject.NObject.Field	field	= NGameObject.NObject.Static.Instance.Field;
			
			foreach ( Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight quest in field.Quest.StartList )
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

					// Groups without a point are skipped, so the indexer below never meets a
					// missing key.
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
