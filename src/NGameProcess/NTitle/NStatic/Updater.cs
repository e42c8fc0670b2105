namespace NGameProcess.NTitle.NStatic
{
	/// <summary>
	/// Title scene updater: each frame runs the current title state, which hands on the next.
	/// </summary>
	internal static class Updater
	{
		public static void Update()
		{
			NGameObject.NObject.Title title = NGameObject.NObject.Static.Instance.Title;
			if (null == title || null == title.State)
			{
				return;
			}

			NGameObject.NObject.Title.IState newState = title.State.OnUpdate();
			// Assigning enters the state, so only a different state is assigned; null stops the
			// updates.
			if (title.State != newState)
			{
				title.State = newState;
			}
		}

		/// <summary>
		/// The title has no physics step.
		/// </summary>
		public static void FixedUpdate()
		{
		}

		/// <summary>
		/// The title has nothing to follow after the frame.
		/// </summary>
		public static void LateUpdate()
		{
		}
	}
}
