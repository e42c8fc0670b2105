using Page = ClientLogic.Table.NXml.Quest.Task.Page;

namespace NGameProcess.NField.NFunction
{
	/// <summary>
	/// Hands the player's choices to the running tutorial step (TutorialManager.State), and ends
	/// the tutorial. Without a running step the choices go nowhere.
	/// </summary>
	public static class Tutorial
	{
		private static NGameObject.NObject.NField.TutorialManager.IState State()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.TutorialManager)
				return null;
			return field.TutorialManager.State;
		}

		public static void OnSelectNext(Page page)
		{
			var state = State();
			if (null != state)
				state.OnSelectNext(page);
		}

		public static void OnSelectRefuse(Page page)
		{
			var state = State();
			if (null != state)
				state.OnSelectRefuse(page);
		}

		public static void OnSelectAccept(Page page)
		{
			var state = State();
			if (null != state)
				state.OnSelectAccept(page);
		}

		public static void OnSelectComplete(Page page)
		{
			var state = State();
			if (null != state)
				state.OnSelectComplete(page);
		}

		public static void OnContactNPC()
		{
			var state = State();
			if (null != state)
				state.OnContactNPC();
		}

		/// <summary>
		/// After a reconnect the quest request of the step still running is sent again; one made
		/// by an earlier step is dropped.
		/// </summary>
		public static void FlushQuestCache()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.TutorialManager)
				return;

			var manager = field.TutorialManager;
			var cache = manager.QuestCache;
			manager.QuestCache = null;
			if (null == cache || cache.state != manager.State || null == manager.State)
				return;

			if (NGameObject.NObject.NField.TutorialManager.TQuestCache.eType.Self == cache.type)
				NTutorial.Common.CQ_Self(cache.taskFlyweight);
			else
				NTutorial.Common.QA_Tutorial(cache.taskFlyweight, cache.passiveOffset);
		}

		/// <summary>
		/// The prologue at the field's start: the steps whose quests, worlds and NPCs the tables hold
		/// are run in order by the updater; with none of them left the tutorial is finished.
		/// </summary>
		public static void Open()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NTutorial.Static.Instance.Setup();
			field.TutorialManager.Open();
			foreach (NTutorial.State state in NTutorial.Static.Instance.Container)
			{
				if (state.Build())
					field.TutorialManager.StateList.Add(state);
			}
		}

		/// <summary>
		/// The tutorial is over: no step runs any more and its arrows and effects are let go.
		/// </summary>
		public static void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.TutorialManager)
				return;

			field.TutorialManager.SetFinish();
			NTutorial.Static.Instance.Clear();
		}

		/// <summary>
		/// A developer's skip: the steps left are dropped and the field's interface comes back.
		/// </summary>
		public static void DevelopSkip()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.TutorialManager || false == field.TutorialManager.IsOpen)
				return;

			NTutorial.Common.UnlockInput();
			NTutorial.Common.ShowMainUI();
			NTutorial.Common.SetFinish();
		}
	}
}
