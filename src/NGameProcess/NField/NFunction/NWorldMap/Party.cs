/*
 * When the party tab is touched, the map's express icon becomes the party icon. Then every world
 * group where a party member stands, and which has a point on the world map, gets that point's
 * express icon shown. Touching a point does nothing.
 */
namespace NGameProcess.NField.NFunction.NWorldMap
{
	/// <summary>
	/// Tab strategy that lights the express icon of every world group where a party member stands.
	/// </summary>
	public class Party : IStrategy
	{
		public void TouchTab()
		{
			WorldMap.SetPointExpress(NGameObject.NControl.WorldMap.PARTY_ICON);

			Logic.NFeature.Party party = Logic.Static.Entity.User.Property.Player.Party;
			if (party == null)
			{
				return;
			}

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			foreach (System.Collections.Generic.KeyValuePair<uint, Logic.NFeature.Party.Partner> item in party.UserTree)
			{
				// Partners whose world or world group is not known are skipped, and so are groups
				// without a point on the map.
				if (item.Value.World == null || item.Value.World.WorldGroup == null)
				{
					continue;
				}
				if (field.WorldMap.PointTree.ContainsKey(item.Value.World.WorldGroup))
				{
					field.WorldMap.PointTree[item.Value.World.WorldGroup].PointObject.ExpressIcon.gameObject.SetActive(true);
				}
			}
		}

		public void TouchPoint( NGameObject.NObject.NField.NControl.NMapSet.NWorldMap.Point point )
		{
		}
	}
}
