namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect
{
	/// <summary>
	/// Plays a stuff effect visual once on its agent; it ends with the agent.
	/// </summary>
	public class Stuff : NBase.ALogicObjectComponent2<NGameObject.NObject.NField.NEffect.Stuff>
	{
		public override void Update()
		{
			if (null == LogicObject)
				return;

			if (false == Common.CheckAgent(LogicObject.Root.Agent))
			{
				Common.Destroy(LogicObject.GameObject, LogicObject.Visual);
				return;
			}

			Common.Play(LogicObject.GameObject, LogicObject.Visual, false);
		}

		public override void OnDestroy()
		{
			if (null == LogicObject)
				return;

			Common.UnloadAnim(LogicObject.Visual);
			LogicObject.Release();
			LogicObject = null;
		}
	}
}
