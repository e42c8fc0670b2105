namespace NGameProcess.NField.NStatic.NUpdater
{
	/// <summary>
	/// Runs the open tutorial: StateList holds the steps still to come, front first. Completed
	/// steps at the front are dropped (a step entered gets OnExit), the front step is entered once it
	/// becomes active and then updated every frame, and it waits until then. With no step left the
	/// tutorial is marked finished.
	/// </summary>
	internal static class Tutorial
	{
		public static void Update()
		{
			NGameObject.NObject.NField.TutorialManager manager = NGameObject.NObject.Static.Instance.Field.TutorialManager;

			if (false == manager.IsOpen || manager.IsFinish)
				return;

			while (0 < manager.StateList.Count && manager.StateList[0].IsComplete())
			{
				if (manager.State == manager.StateList[0])
				{
					manager.State.OnExit();
					manager.State = null;
				}
				manager.StateList.RemoveAt(0);
			}

			if (0 == manager.StateList.Count)
			{
				manager.SetFinish();
				return;
			}

			NGameObject.NObject.NField.TutorialManager.IState front = manager.StateList[0];
			if (manager.State != front)
			{
				// A step skipped past (Common.SkipTutorialState) is left here.
				if (null != manager.State)
				{
					manager.State.OnExit();
					manager.State = null;
				}
				if (false == front.IsActive())
				{
					front.OnWait();
					return;
				}
				manager.State = front;
				front.OnEntry();
			}
			front.OnUpdate();
		}
	}
}
