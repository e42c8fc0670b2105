namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect
{
	/// <summary>
	/// Plays a normal effect visual once, or looping for an infinite root. An effect that started
	/// on an agent ends when the agent is gone.
	/// </summary>
	public class Normal : NBase.ALogicObjectComponent2<NGameObject.NObject.NField.NEffect.Normal>
	{
		private bool checkAgent;

		public override void Start()
		{
			if (null == LogicObject)
				return;

			checkAgent = null != LogicObject.Visual.Context.Agent;
		}

		public override void Update()
		{
			if (null == LogicObject)
				return;

			if (checkAgent && false == Common.CheckAgent(LogicObject.Visual.Context.Agent))
			{
				Common.Destroy(LogicObject.GameObject, LogicObject.Visual);
				return;
			}

			Common.Play(LogicObject.GameObject, LogicObject.Visual, LogicObject.Root.Infinite);
		}

		public override void OnDestroy()
		{
			if (null == LogicObject)
				return;

			Common.UnloadAnim(LogicObject.Visual);
			Common.ReleaseHeavyEffect(LogicObject.Visual);
			LogicObject.Release();
			LogicObject = null;
		}
	}
}
