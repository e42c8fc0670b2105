namespace NGameProcess.NField.NFunction.NWorldMap
{
	/// <summary>
	/// Tab strategy that lights the express icon of every star force world group.
	/// </summary>
	public class StarForceField : IStrategy
	{
		public void TouchTab()
		{
			WorldMap.SetPointExpress(NGameObject.NControl.WorldMap.STARFORCE_FIELD_ICON);

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			foreach (var item in field.WorldMap.PointTree)
			{
				if (item.Key.IsStarForce.Value)
				{
					item.Value.PointObject.ExpressIcon.gameObject.SetActive(true);
				}
			}
		}

		public void TouchPoint( NGameObject.NObject.NField.NControl.NMapSet.NWorldMap.Point point )
		{
		}
	}
}
