namespace NGameProcess.NField.NStatic.NUpdater
{
	/// <summary>
	/// Per-frame driver for the system tutorial's waypoint effects: a loaded effect is shown only
	/// while its button is shown, so it never points at a hidden button.
	/// </summary>
	internal static class SystemTutorial
	{
		public static void Update()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.SystemTutorial || null == field.SystemTutorial.ActiveSubject)
			{
				return;
			}

			foreach (NGameObject.NObject.NField.SystemTutorial.Waypoint waypoint in field.SystemTutorial.WaypointTree.Keys)
			{
				NBase.NObject.Resource.GameObject resource = waypoint.ActiveEffect.Resource;
				if (null == resource || null == resource.Value)
				{
					continue;
				}
				bool visible = null != waypoint.Button && waypoint.Button.gameObject.activeInHierarchy;
				if (visible != resource.Value.activeSelf)
				{
					resource.Value.SetActive(visible);
				}
			}
		}
	}
}
