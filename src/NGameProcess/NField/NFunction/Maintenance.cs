namespace NGameProcess.NField.NFunction
{
	/// <summary>
	/// Reserved server maintenance in the field: the notice is kept in Field.Maintenance, and the
	/// UI updater shows it on the main interface's maintenance alarm until the kick time.
	/// </summary>
	public static class Maintenance
	{
		/// <summary>
		/// The server announced it closes at the kick time: the alarm counts down from now until
		/// then, forced when the client will be made to exit.
		/// </summary>
		public static void ReserveNotify(Logic.NFeature.GameServer.TLocalActive localActive)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			System.TimeSpan remain = localActive.KickTime - Swift.Infra.Clock.Static.ServerTime.LocalTime();
			if (remain <= System.TimeSpan.Zero)
				return;

			field.Maintenance.InsertNotify(true, localActive.ExitClient, UnityEngine.Time.realtimeSinceStartup, (float)remain.TotalSeconds);
		}
	}
}
