/*
 * Marks world-map points for quests in the field's complete list, just as the start-list tab does
 * but with its own express key. Quests without an Active.DummyCode and worlds without a WorldGroup
 * are passed over; TouchPoint does nothing.
 */
namespace NGameProcess.NField.NFunction.NWorldMap
{
	public class CompleteQuest : IStrategy
	{
		public void TouchTab()
		{
			WorldMap.SetPointExpress("wm_iconbar_icon04");
			
			NGameObject.NObject.Field	field	= NGameObject.NObject.Static.Instance.Field;
			
			foreach ( Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight quest in field.Quest.CompleteList )
			{
				if ( quest.Active.DummyCode == null )
				{
					continue;
				}

				System.Collections.Generic.List< Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight > worldList;
				Agent.SearchWorldsContainsNPC(quest.Active.DummyCode, out worldList);
				// Icons are only switched on here; nothing in this loop turns one off.
				foreach (var world in worldList) {
					var worldGroup = world.WorldGroup;
					if (worldGroup == null) {
						continue;
					}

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
