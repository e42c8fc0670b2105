namespace NGameProcess.NField.NStatic.NUpdater
{
	/// <summary>
	/// Ends the slowed clock once its span is over (Updater advances the slow tick first).
	/// </summary>
	internal static class TimeSlow
	{
		public static void Update()
		{
			NGameObject.NObject.NField.TimeSlow timeSlow = NGameObject.NObject.Static.Instance.Field.TimeSlow;

			if (timeSlow.Active && timeSlow.Timeover)
			{
				timeSlow.Disable();
			}
		}
	}
}
